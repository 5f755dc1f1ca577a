/*
 * ResetContent only logs the name of each child of Content and changes nothing.
 */
using UnityEngine;
using DanielLochner.Assets.SimpleScrollSnap;


public class UISimpleScrollSnap : SimpleScrollSnap
{

	public void ResetContent()
	{
		for (int i = 0; i < Content.childCount; i++)
		{
			Debug.Log(Content.GetChild(i).gameObject.name);
		}
	}
	

}
