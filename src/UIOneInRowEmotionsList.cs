/*
 * Sets up each row with the app's gender version of the named emotion, drawn as a MojZastupca
 * artifact and wired to the list's ButtonClick.
 */
using UnityEngine;
using UnityEngine.UI;

using DanielLochner.Assets.SimpleScrollSnap;


public class UIOneInRowEmotionsList : UIEmotionsList
{

	protected override void _InitializeItem(GameObject listItemGO, string emotionType)
	{
		Model.Emotion.Basic emotion = Model.Emotion.Basic.GetEmotion(_GetApp().Gender, emotionType);
		
		UIOneInRowEmotionListItem uiEmotionItem = 
			listItemGO.GetComponent<UIOneInRowEmotionListItem>();
		
		if (uiEmotionItem == null)
		{
			Debug.Log("null emotion list item for hash key:" + emotionType);
		}
		
		
		uiEmotionItem.Initialize(emotion, ButtonClick, true, EmotionsGameService.ArtifactType.MojZastupca);
	}
	
}
