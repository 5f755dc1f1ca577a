/*
 * Emotion item for a one-per-row list: a click sends EmotionClicked with its emotion up the
 * hierarchy and plays it. EmotionMatch ignores results for other emotions. For its own emotion it
 * either clears both marks, or shows checkOK on a match and checkFail otherwise, hiding the other;
 * either child may be absent.
 */
using UnityEngine;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;


public class UIOneInRowEmotionListItem : UIEmotionItem, IEmotionItemClick
{
	public virtual void ItemClick()
	{
		SendMessageUpwards("EmotionClicked", _emotion);
		PlayEmotion();
	}
	
	public void EmotionMatch(GameBehavior.EmotionMatchItem emi)
	{
		if (emi.emotion != _emotion)
		{
			return;
		}
		
		Transform Tok = this.transform.Find("checkOK");
		Transform Tfail = this.transform.Find("checkFail");
		
		if (emi.clearMatch)
		{
			if (Tok != null)
			{
				Tok.gameObject.SetActive(false);
			}
			
			if (Tfail != null)
			{
				Tfail.gameObject.SetActive(false);
			}
			
			return;
		}
		
		if (emi.match)
		{
			if (Tok != null)
			{
				Tok.gameObject.SetActive(true);
				Tok.GetComponentInChildren<UISymbolSelectButton>().Initialize(true);
			}
			
			if (Tfail != null)
			{
				Tfail.gameObject.SetActive(false);
			}
			
		}
		else
		{
			if (Tok != null)
			{
				Tok.gameObject.SetActive(false);
			}
			
			if (Tfail != null)
			{
				Tfail.gameObject.SetActive(true);
				Tfail.GetComponentInChildren<UISymbolSelectButton>().Initialize(true);
			}
		}
	}
	
	
	
}
