/*
 * Toggles whether its emotion is active in the App. Each click flips the selection, updates the
 * "checkOK" select button, adds or removes the emotion type in the App's active set, and saves the
 * config immediately.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Emotion;

public class UIEmotionItemPicker : UIEmotionItem, IEmotionItemClick
{
    private bool _selected = true;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Calls the base setup with no button event, then sets the initial check state from the
    /// selected argument (true by default).
    /// </summary>
    public virtual void Initialize(Basic emotion, bool mediumVarian = false,
        EmotionsGameService.ArtifactType itemType = EmotionsGameService.ArtifactType.MojZastupca, bool selected = true)
    {
        base.Initialize(emotion, null, mediumVarian, itemType);
        _selected = selected;
        transform.Find("checkOK").GetComponent<UISymbolSelectButton>().Initialize(_selected);
    }

    public void ItemClick()
    {
        _selected = !_selected;
        transform.Find("checkOK").GetComponent<UISymbolSelectButton>().Initialize(_selected);

        // Converts the emotion name to the type value the App stores in its active set.
        Type t = Basic.GetEmotionType(_emotion.emotion);

        if (_selected)
        {
            _GetApp().AddActiveEmotion(t);
        } else
        {
            _GetApp().RemoveActiveEmotion(t);
        }

        _GetApp().SaveConfig();
    }
}
