/*
 * Deals the board exactly as the loto list does, but initialises UIEmotionItemPexeso items. With
 * PexesoOnly set, the pexeso service supplies the level and variant count; the resolved service is
 * not stored in _egs.
 */
using UnityEngine;
using UnityEngine.UI;

using DanielLochner.Assets.SimpleScrollSnap;



public class UIEmotionsPexesoList : UIEmotionsLotoList
{
	public bool PexesoOnly;

	private bool _isLocked = false;
	
	public void Start()
	{
		
	}
	
	public void Update()
	{
		
	}
	
	protected override void _initEmotion(GameObject symbolGO, Model.Emotion.Basic emotion, EmotionsGameService.ArtifactType type= EmotionsGameService.ArtifactType.MojZastupca)
	{
		symbolGO.GetComponent<UIEmotionItemPexeso>().
			Initialize(emotion,ButtonClick, false, type);
	}
	
	protected override IEmotionsGameService _GetEmotionsGameService()
	{
		if (PexesoOnly)
		{
			return	Injector.Resolve<EmotionsGamePexesoService>();
		}		
		return Injector.Resolve<EmotionsGameService>();
		
	}
}
