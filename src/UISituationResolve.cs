using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a random emotion picture; a correct answer draws a new one right away.
/// </summary>
public class UISituationResolve: GameBehavior
{
    // Use this for initialization
	void Start ()
	{
        this.Initialize(true);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

    public void Initialize(bool ResetAtemptCount = true) {
        this.GetComponentInChildren<UIEmotionsList>().Initialize();
        Debug.Log("running bitch!");

		// The upper bound is the count of the emotion enum (exclusive), so any emotion type can be
		// picked.
		int randomEmotionIndex = this._GetRandomNumber (0, System.Enum.GetNames (typeof(Model.Emotion.Type)).Length);
		int randomEmotionCount;
		GameObject situationGO;

		if (this.PictureType == ImageType.photos)
		{
			// Picture number is chosen from 1 up to that emotion's picture count for the current
			// picture type.
			randomEmotionCount = this._GetRandomNumber(1, GameBehavior._situationPhotosCount[(Model.Emotion.Type)randomEmotionIndex]);
            DrawingServiceSituation dss = Injector.Resolve<DrawingServiceSituation>();
            situationGO = this.transform.Find("SAPanel").Find("SituationPanel").gameObject;
            dss.DrawEmotion((Model.Emotion.Type)randomEmotionIndex, "photos", randomEmotionCount, situationGO);
            this._currentEmotionType = (Model.Emotion.Type)randomEmotionIndex;
		}
		else
		{
			randomEmotionCount = this._GetRandomNumber(1, GameBehavior._situationCartoonsCount[(Model.Emotion.Type)randomEmotionIndex]);
            DrawingServiceSituation dss = Injector.Resolve<DrawingServiceSituation>();
            situationGO = this.transform.Find("SAPanel").Find("SituationPanel").gameObject;
            dss.DrawEmotion((Model.Emotion.Type)randomEmotionIndex, "cartoons", randomEmotionCount, situationGO);
            this._currentEmotionType = (Model.Emotion.Type)randomEmotionIndex;
		}

    }

    public virtual void EmotionClicked(Model.Emotion.Basic emotion)
    {
        if (_emi == null)
        {
            _emi = new EmotionMatchItem();
        }

        // The correct answer is the enum name as a string, compared with the clicked emotion's
        // name.
        string correctAnswer = "" + this._currentEmotionType;

        _emi.emotion = emotion;
        _emi.clearMatch = false;

        if (emotion.emotion == correctAnswer)
        {
            _emi.match = true;
        }
        else
        {
            _emi.match = false;
        }

        this.BroadcastMessage("EmotionMatch", _emi);

        StartCoroutine(this.WaitAndClearMatch());
    }

    public void EmotionMatch(EmotionMatchItem emi)
    {

	}

    /// <summary>
    /// After one second the marker is cleared; only a match moves on to a new picture. Clicks
    /// within that second share the match item, so only the first step to end acts on it.
    /// </summary>
    public virtual IEnumerator WaitAndClearMatch()
    {
        yield return new WaitForSeconds(1f);
        if (_emi.clearMatch)
        {
            yield break;
        }
        _emi.clearMatch = true;
        this.BroadcastMessage("EmotionMatch", _emi);
        if (_emi.match)
        {
            Initialize(true);
        }
    }
}
