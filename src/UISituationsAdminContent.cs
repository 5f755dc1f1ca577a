/*
 * A subclass of UIEmotionsAdminContent that adds no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISituationsAdminContent : UIEmotionsAdminContent
{
}
