/*
 * A subclass of UIEmotionItem that adds no members.
 */
using UnityEngine;
using DanielLochner.Assets.SimpleScrollSnap;


public class UISituationEmotionListItemBtn : UIEmotionItem
{
}
