/*
 * Edits the body parts of one emotion on an edit screen. InitEdit stores the emotion to edit in
 * static fields and raises a refresh flag; Start registers the instance as the singleton and calls
 * RefreshContent, which rebuilds the item from that stored emotion. The Initialize override
 * repeats the base setup, but shows either the "EmotionImageOn" or the "EmotionImageOna" child and
 * passes this item to DrawEditEmotion. SetBPIndex changes the current indexes, and HandleSaveEvent
 * writes them under the edited emotion's name for the App's gender and saves the config. InitEdit
 * must run before Start or RefreshContent; with no stored emotion, Initialize fails on its first
 * use of the emotion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Model.Emotion;

public class UIEmotionItemEdit : UIEmotionItem, IRefreshable , ICoroutine
{
    private static bool _needRefresh = false;
    private static float _xPosStart;

    private static Basic _editEmotion;

    /// <summary>
    /// Holds the last instance whose Start ran; each new Start overwrites it.
    /// </summary>
    private static UIEmotionItemEdit _singleton;

    public static UIEmotionItemEdit GetInstance()
    {
        return _singleton;
    }

    // Start is called before the first frame update
    void Start()
    {
        _singleton = this;
        // Start always forces one rebuild, even without a new InitEdit call.
        _needRefresh = true;
        RefreshContent();
    }

    private void Awake()
    {
    }

    public override void Initialize(Basic emotion, Button.ButtonClickedEvent buttonClick = null, bool mediumVarian = false,
        EmotionsGameService.ArtifactType itemType = EmotionsGameService.ArtifactType.MojZastupca)
    {

        _emotion = emotion;
        _bodyPartIndex = emotion.GetBodyPartIndex();
        _type = itemType;
        _emotionName = _emotion.emotion;
        _buttonClick = buttonClick;

        Text txt = GetComponentInChildren<Text>(true);
        int genderIndex = _emotion.gender == "on" ? 0 : 1;
        txt.text = _labels[_emotionName][genderIndex];
        DrawingServiceEmotion dse = Injector.Resolve<DrawingServiceEmotion>();




        // Gender "on" shows the "On" image and hides the "Ona" one; every other gender does the
        // reverse. The visible object is the one drawn into.
        if (emotion.gender == "on")
        {
            transform.Find("EmotionImageOn").gameObject.SetActive(true);
            transform.Find("EmotionImageOna").gameObject.SetActive(false);
            dse.DrawEditEmotion(_emotionName, _bodyPartIndex, _emotion.gender, transform.Find("EmotionImageOn").gameObject, this);

        }
        else
        {
            transform.Find("EmotionImageOna").gameObject.SetActive(true);
            transform.Find("EmotionImageOn").gameObject.SetActive(false);

            dse.DrawEditEmotion(_emotionName, _bodyPartIndex, _emotion.gender, transform.Find("EmotionImageOna").gameObject, this);
        }

    }



    public bool RefreshContent()
    {
        if (_needRefresh)
        {
            // The flag is cleared first, so each InitEdit or Start leads to exactly one rebuild.
            _needRefresh = false;
            Initialize(_editEmotion, _buttonClick, false, EmotionsGameService.ArtifactType.MojZastupca);
            return true;
        }
        return false;
    }

    public void SetNeedRefresh()
    {
    }

    public static void InitEdit(Basic emotion)
    {
        _editEmotion = emotion;
        _needRefresh = true;
        _editEmotionName = emotion.emotion;
    }

    public void HandleSaveEvent()
    {
        // The key is the name given to InitEdit, and the gender comes from the App, not from the
        // edited emotion.
        Basic.UpdateOrAdd(_GetApp().Gender, _editEmotionName, _bodyPartIndex);
        Basic.SaveConfig();
    }

    public void SetBPIndex(string bodyPart, int index)
    {
        // The indexer adds the body part if it is not yet a key.
        _bodyPartIndex[bodyPart] = index;
    }

    public IEnumerator Coroutine(object param)
    {
        return null;
    }
}
