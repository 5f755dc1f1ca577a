/*
 * Shows one category's symbols as buttons, reusing a pool of instantiated buttons across
 * categories. OpenCategory hides the whole pool, then activates and reinitialises one button per
 * shown symbol in order, instantiating more only when the pool runs out; with FilterSymbols only
 * selected symbols are shown. Each button is wired either to the sequence panel's card or, for the
 * popup variant, to the symbol edit panel and back to this list. Refresh reopens the last
 * category.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelSymbols : MonoBehaviour, IRefreshable
{
    public GameObject ButtonSymbolPrefab;
    public Transform ContentGO;
    public Transform SequencePanel;
    public Transform PanelSymbolEdit;
    public bool FilterSymbols;

    protected Queue<GameObject> _symbols = new Queue<GameObject>();
    protected List<GameObject> _llSymbols = new List<GameObject>();
    protected Category _category;

    private bool _needRefresh = true;

    private bool _initialized = false;

    private int _initSymbolCount = 0;

    public virtual void OpenCategory(Category category)
    {
        if (!_initialized)
        {
            _initSymbolCount = ContentGO.GetComponentsInChildren<UISymbolBase>().Length;
            _initialized = true;
        }
        this._category = category;
        UIPanelCard uiPanelCard = null;

        if (SequencePanel != null)
        {
            uiPanelCard = SequencePanel.GetComponent<UIPanelCard>();
        }

        // The add tile is found among ContentGO's children rather than in the pool, and it is
        // pointed at the new category.
        UISymbolAdd uiSymbolAdd = ContentGO.GetComponentInChildren<UISymbolAdd>();
        if (uiSymbolAdd != null)
        {
            uiSymbolAdd.Initialize(category);
        }

        UIPanelSymbolNew uiPanelSymbolNew = null;

        if (PanelSymbolEdit != null)
        {

            uiPanelSymbolNew =
                PanelSymbolEdit.GetComponent<UIPanelSymbolNew>();
        }

        // Hiding everything first keeps surplus buttons from a larger earlier category off screen,
        // e.g. 10 pooled and 4 shown leaves 6 inactive.
        foreach (GameObject go in _llSymbols)
        {
            go.SetActive(false);
        }
        var count = 0;
        foreach (var s in this._category.GetSymbols())
        {
            if (FilterSymbols)    
            {
                if (!s.IsSelected)
                {
                    continue;
                }
            }
            // count grows only for shown symbols, so filtered-out symbols use no pooled button.
            var item = count < _llSymbols.Count ? _llSymbols[count] : null;
            if (item == null)
            {
                item = Instantiate(ButtonSymbolPrefab, Vector3.zero, Quaternion.identity, this.ContentGO);
                _llSymbols.Add(item);
            }
           

            item.SetActive(true);
            UICardButtonItem uiCardButtonItem = item.GetComponent<UICardButtonItem>();
            if (uiCardButtonItem != null)
            {
                uiCardButtonItem.SetPanelCard(uiPanelCard);
                uiCardButtonItem.Initialize(s);
            }
            else
            {
                UISymbolSelectPopup uiSymbolSelectPopup = item.GetComponent<UISymbolSelectPopup>();
                uiSymbolSelectPopup.Initialize(s);
                uiSymbolSelectPopup.SetPanelSymbolEdit(uiPanelSymbolNew);
                uiSymbolSelectPopup.SetCurrentRefreshSymbolList(this);
            }
            
            count++;
        }
    }

    /// <summary>
    /// Does nothing before the first OpenCategory.
    /// </summary>
    public void Refresh()
    {
        if (_category != null)
        {
            this.OpenCategory(_category);
        }
    }

    public bool RefreshContent()
    {
        if (_needRefresh)
        {
            this.Refresh();
            _needRefresh = false;
            return true;
        }
        _needRefresh = false;
        return false;
    }

    public void SetNeedRefresh()
    {
        _needRefresh = true;
    }
}
