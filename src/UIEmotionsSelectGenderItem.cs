/*
 * One choice on the gender screen: it draws the "spokojny" emotion for its own gender and ticks
 * its checkOK button when that gender matches the app's. RefreshContent redraws it and always
 * reports true.
 */
using UnityEngine;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;

public class UIEmotionsSelectGenderItem : UIEmotionItem, IRefreshable
{
	public  enum Gender {On, Ona}
	
	public UIEmotionsSelectGenderItem.Gender ItemGender;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	public void Initialize()
	{
		UISymbolSelectButton okButton = this.transform.Find("checkOK").GetComponent<UISymbolSelectButton>();
		
		string gender = ItemGender == UIEmotionsSelectGenderItem.Gender.On ? "on" : "ona";
		
		Initialize(new Model.Emotion.Basic(gender, "spokojny", 
			_bodyPartIndex), null, true, 	EmotionsGameService.ArtifactType.Zastupca);
		
		// An app gender other than "on" or "ona" leaves both choices unticked.
		if (_GetApp().Gender == "on" && ItemGender == UIEmotionsSelectGenderItem.Gender.On)
		{
			okButton.Initialize(true);
		}
		else if (_GetApp().Gender == "ona" && ItemGender == UIEmotionsSelectGenderItem.Gender.Ona)
		{
			okButton.Initialize(true);
		}
		else 
		{
			okButton.Initialize(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public bool RefreshContent()
	{
		Initialize();
		return true;
	}


	public void SetNeedRefresh()
	{
	}
}
