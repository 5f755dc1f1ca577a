/*
 * Sequence card that opens a popup on click, offering removal and left or right moves. The
 * Initialize overload that was used decides which panel removal goes to. Moves only reorder the
 * card among its siblings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Model.Symbol;

public class UICardSequenceItemPopup : UICardSequenceItem
{
    public GameObject Popup;

    UIPanelSequence _uiPanelSequence;
    UIPanelTask _uiPanelTask;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize(SequenceSymbol symbol, UIPanelSequence uiPanelSequence)
    {
        _uiPanelSequence = uiPanelSequence;
        base.Initialize(symbol);
    }

    public void Initialize(TaskSymbol symbol, UIPanelTask uiPanelTask)
    {
        _uiPanelTask = uiPanelTask;
        base.Initialize(symbol);
    }

    public override void OnClick()
    {
        TogglePopup();
    }

    public void TogglePopup()
    {
        if (Popup.activeSelf)
            Popup.SetActive(false);
        else
        {
            Popup.SetActive(true);
        }
    }

    public void RemoveSymbol()
    {
        // The symbol is cast to the matching type, so it must be a TaskSymbol for a task panel or
        // a SequenceSymbol for a sequence panel.
        if (_uiPanelTask != null)
            _uiPanelTask.RemoveSymbol((TaskSymbol)symbol);
        if (_uiPanelSequence != null)
            _uiPanelSequence.RemoveSymbol((SequenceSymbol)symbol);
    }

    public void MoveLeft()
    {
        int index = this.gameObject.transform.GetSiblingIndex();
        if (index == 0)
            return;
        index--;
        this.gameObject.transform.SetSiblingIndex(index);
    }

    public void MoveRight()
    {
        int index = this.gameObject.transform.GetSiblingIndex();
        // GetComponentInParent finds this object's own Transform first, so this is the sibling
        // count including the card. With 3 children, the card at index 2 stays put.
        int count = this.gameObject.GetComponentInParent<Transform>().parent.childCount;
        if (index >= count-1)
            return;

        index++;
        this.gameObject.transform.SetSiblingIndex(index);
    }
}
