/*
 * Turns the loto card into a memory card whose "BackImage" child hides its face. Selecting
 * uncovers it, and deselecting does not cover it again; ShowMatch also uncovers it, and ClearMatch
 * covers it again before hiding both marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEmotionItemPexeso : UIEmotionItemLoto
{
    public override void Select(bool select)
    {
        if (select)
        {
            transform.Find("BackImage").gameObject.SetActive(false);
        }
        _selected = select;
    }

    public override void ShowMatch(bool match)
    {
        transform.Find("BackImage").gameObject.SetActive(false);
        base.ShowMatch(match);
    }

    public override void ClearMatch()
    {
        transform.Find("BackImage").gameObject.SetActive(true);
        base.ClearMatch();
    }

}
