/*
 * Builds the admin board listing every emotion type in the enum, not only the active ones. Start
 * calls Initialize, which instantiates one picker item per type under EmotionsBoardContent. Each
 * item uses the app's current gender and shows whether the app has that emotion active. Finally
 * the layout group is sized for that many items, and items are appended without removing earlier
 * ones.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;

public class UIEmotionsPickerAdmin : MonoBehaviour {

	public Transform EmotionsBoard;
	public Transform EmotionsBoardContent;
	public GameObject EmotionPrefab;
	
	private App _app;
	
	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void Initialize()
	{
		Model.Emotion.Type[] emotions = (Model.Emotion.Type[]) Enum.GetValues(typeof(Model.Emotion.Type));

		string gender = _GetApp().Gender;
		
		foreach (Model.Emotion.Type em in emotions)
		{
			Debug.Log(em.ToString());
			GameObject symbolGO = Instantiate(EmotionPrefab, EmotionsBoardContent);
			Model.Emotion.Basic emotion = Model.Emotion.Basic.GetEmotion(gender, em.ToString());
			symbolGO.GetComponent<UIEmotionItemPicker>().
				Initialize(emotion, false,EmotionsGameService.ArtifactType.MojZastupca,_GetApp().IsActiveEmotion(em));
		}
		
		EmotionsBoardContent.GetComponent<UILayoutGroup>().Initialize(emotions.Length);
		
	}
	
	private App _GetApp()
	{
		if (_app == null)
		{
			_app = Injector.Resolve<App>();
		}
		return _app;
	}
	

	
}
