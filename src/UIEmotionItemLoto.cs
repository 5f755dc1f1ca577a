/*
 * Provides a selectable emotion card for the loto game. A click reports the item upward through
 * SendMessageUpwards("SetClickedItem") unless it is already selected, and it plays the emotion's
 * audio every time. Select sets the card's alpha to half or full, and ShowMatch and ClearMatch
 * switch the "checkOK" and "checkFail" children, which are looked up in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEmotionItemLoto : UIEmotionItem, ISelectableEmotionItem
{
    protected bool _selected = false;
    protected bool _fadeOut = false;
    protected float _fadeSpeed = 1f;
    protected GameObject _checkOK;
    protected GameObject _checkFail;

    public void Start()
    {
        // These are found only in Start, so ShowMatch, ClearMatch and IsShowingMatch need Start to
        // have run first.
        _checkOK = transform.Find("checkOK").gameObject;
        _checkFail = transform.Find("checkFail").gameObject;
    }

    public void Update()
    {
    }

    public Model.Emotion.Basic GetEmotion()
    {
        return _emotion;
    }

    public void FadeOut()
    {
        gameObject.SetActive(false);
        _fadeOut = true;
    }

    public virtual void ItemClick()
    {
        if (!_selected)
        {
            // Only an unselected item reports the click, so the game controller sees each card at
            // most once while it is selected.
            SendMessageUpwards("SetClickedItem", this);

        }

        PlayEmotion();
    }

    public virtual void Select(bool select)
    {
        Image ig = GetComponent<Image>();
        Color c = ig.color;
        // Alpha is 0.5 when selected and 1 otherwise, on both the card background and its
        // "EmotionImage".
        c.a = select ? 0.5f : 1;
        ig.color = c;
        Image eimg = transform.Find("EmotionImage").GetComponent<Image>();
        if (eimg != null)
        {
            c = eimg.color;
            c.a = select ? 0.5f : 1;
            eimg.color = c;
        }
        _selected = select;
    }

    public virtual void ShowMatch(bool match)
    {
        _checkOK.SetActive(match);
        _checkFail.SetActive(!match);
    }

    public virtual void ClearMatch()
    {
        _checkOK.SetActive(false);
        _checkFail.SetActive(false);
    }

    public bool IsSelected()
    {
        return _selected;
    }

    public bool IsShowingMatch()
    {
        // True while either result mark is visible.
        return _checkOK.activeSelf||_checkFail.activeSelf;
    }

}
