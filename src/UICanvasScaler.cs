/*
 * CanvasScaler that lets callers set the width-or-height match blend at runtime.
 */
using UnityEngine;
using UnityEngine.UI;


public class UICanvasScaler : CanvasScaler
{
	public void SetScale(float scale)
	{
        this.matchWidthOrHeight = scale;
        Debug.Log("set to:" + scale.ToString());
	}
}
