/*
 * On click, hands its emotion to the edit screen through the static UIEmotionItemEdit.InitEdit,
 * invokes the optional button event, and plays the emotion's audio.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Emotion;

public class UIEmotionListItem : UIEmotionItem, IEmotionItemClick
{
    public virtual void ItemClick()
    {
        UIEmotionItemEdit.InitEdit(_emotion);
        if (_buttonClick != null)
        {
            _buttonClick.Invoke();
        }
        PlayEmotion();
    }
}
