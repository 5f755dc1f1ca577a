/*
 * Fills a loto board with emotion items dealt in random order. Initialize fixes the game level
 * (the given one or the service's current one), builds the shuffled emotion/artifact pairs and
 * stores their number as the remaining count. It then clears the old children and instantiates one
 * item per pair. IsBoardEmpty and DecreaseBoardCountByCount track play against that count.
 * LotoOnly picks the game service, and subclasses can swap the service and the item component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DanielLochner.Assets.SimpleScrollSnap;


public class UIEmotionsLotoList : UIEmotionsList
{
	
	public UILayoutGroup RefreshOnDone;
	
	public bool LotoOnly;
	
	/// <summary>
	/// Static, so the level set by the latest Initialize is shared by every instance;
	/// _getEmotionsList reads it.
	/// </summary>
	private static EmotionsGameService.GameLevel _currentGameLevel;
	
	/// <summary>
	/// Static counter shared by all instances: it is set to the number of pairs dealt and lowered
	/// by DecreaseBoardCountByCount, and the board counts as empty at zero or below.
	/// </summary>
	protected static int _remainingCount;
	
	protected class EmotionPair
	{
		public string gender;
		public string emotion;
		public EmotionsGameService.ArtifactType type = EmotionsGameService.ArtifactType.MojZastupca;

		public EmotionPair(string emotion, string gender, EmotionsGameService.ArtifactType type = EmotionsGameService.ArtifactType.MojZastupca)
		{
			this.gender = gender;
			this.emotion = emotion;
			this.type = type;
		}
	}
	
	protected IEmotionsGameService _egs;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
	

	public override void Initialize(EmotionsGameService.GameLevel gl = null )
	{
		
		_currentGameLevel = gl != null ? gl : _GetEmotionsGameService().GetCurrentLevelInfo();
		
		List<UIEmotionsLotoList.EmotionPair> data = _getEmotionsList();
		_remainingCount = data.Count;
		
		Model.Emotion.Basic emo;

		// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
		// and every old child is removed.
		for (int i = 0; i < ListContent.transform.childCount; i++)
		{
			Destroy(ListContent.GetChild(i).gameObject);
		}
		
		ListContent.GetComponent<UILayoutGroup>().Initialize(data.Count);

		foreach (UIEmotionsLotoList.EmotionPair emoPair in data)
		{

			GameObject symbolGO = Instantiate(EmotionsListItem, Vector3.zero,Quaternion.identity, ListContent);
			
			// An emotion that cannot be found is logged and skipped, and its instantiated item is
			// left uninitialised.
			try
			{
				emo = Model.Emotion.Basic.GetEmotion(emoPair.gender, emoPair.emotion);
			}
			catch (Exception)
			{
				Debug.LogError("Cannot find emotion:" + emoPair.emotion +" gender:" + emoPair.gender);
				continue;
			}		
			_initEmotion(symbolGO, emo, emoPair.type);
		}
		
	}
	
	protected virtual void _initEmotion(GameObject symbolGO, Model.Emotion.Basic emotion, EmotionsGameService.ArtifactType type= EmotionsGameService.ArtifactType.MojZastupca)
	{
		symbolGO.GetComponent<UIEmotionItemLoto>().
			Initialize(emotion,ButtonClick, false, type);
	}
	
	public override bool IsBoardEmpty()
	{
		return _remainingCount <= 0;
	}
	
	public override void DecreaseBoardCountByCount(int cnt)
	{
		_remainingCount -= cnt;
	}
	
	/// <summary>
	/// Takes the active emotions in order, up to the service's variant count, and adds each one
	/// twice: once with the level's first artifact type and once with its second. Example: a count
	/// of 3 with five active emotions gives six entries for the first three emotions. Repeated
	/// random draw-and-remove then shuffles them, removing from both lists at the same index so
	/// each emotion keeps its artifact type.
	/// </summary>
	protected List<EmotionPair> _getEmotionsList()
	{
		
		Model.Emotion.Type[] emotionTypes = Model.Emotion.Basic.GetActiveEmotions().ToArray();
		int repetitionCount = _GetEmotionsGameService().GetEmotionsVariantsCount();
		
		List<EmotionsGameService.ArtifactType> artifactTypes = new List<EmotionsGameService.ArtifactType>(2*repetitionCount);
		
		List<String> emotions = new List<string>(2*repetitionCount);

		foreach (Model.Emotion.Type et in emotionTypes)
		{
			
			artifactTypes.Add(_currentGameLevel.artifact1Type);
			artifactTypes.Add(_currentGameLevel.artifact2Type);
			
			emotions.Add(et.ToString());
			emotions.Add(et.ToString());
			repetitionCount --;
			// With a count of zero or less the first emotion is still added before the break.
			if (repetitionCount <= 0)
			{
				break;
			}
		}
		
		
		List<EmotionPair> result = new List<EmotionPair>();
		
		int max = emotions.Count;
		
		// Seeding with the current millisecond (0 to 999) resets Unity's global random state for
		// every caller.
		UnityEngine.Random.InitState(System.DateTime.UtcNow.Millisecond);
		
		int i;
		
		for (int index = 0; index < max; index++)
		{
			i = UnityEngine.Random.Range(0,emotions.Count);
			result.Add(new EmotionPair(emotions[i], _GetApp().Gender, artifactTypes[i]));
			emotions.RemoveAt(i);
			artifactTypes.RemoveAt(i);
		}
		
		return result;
	}
	
	/// <summary>
	/// Resolves the service again on each call and stores it in _egs.
	/// </summary>
	protected virtual IEmotionsGameService _GetEmotionsGameService()
	{
		if (LotoOnly)
		{
			_egs =  Injector.Resolve<EmotionsGameLotoService>();
		}
		else
		{
			_egs =  Injector.Resolve<EmotionsGameService>();
		}
		return _egs;
	}
	
}
