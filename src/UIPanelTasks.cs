/*
 * Fills a symbol panel used to build tasks from a category. It destroys the previous buttons and
 * points the add-symbol control at the new category. It then makes one button per symbol: all
 * symbols, or only the selected ones when FilterSymbols is set.
 */
using UnityEngine;

public class UIPanelTasks : UIPanelSymbols
{
    
    public override void OpenCategory(Category category)
    {
        _category = category;
        while (_symbols.Count > 0)
        {
            GameObject.Destroy(_symbols.Dequeue());
        }

        UIPanelTask uIPanelCard = null;
        if (SequencePanel != null)
        {
            uIPanelCard = SequencePanel.GetComponent<UIPanelTask>();
        }

        UISymbolAdd addSymbol = ContentGO.GetComponentInChildren<UISymbolAdd>();
        if (addSymbol != null) 
        {
            addSymbol.Initialize(category);
        }

        UIPanelSymbolNew uIPanelSymbolNew = null;
        if (PanelSymbolEdit != null)
        {
            uIPanelSymbolNew = PanelSymbolEdit.GetComponent<UIPanelSymbolNew>();
        }

        foreach (Model.Symbol.BaseSymbol symbol in _category.GetSymbols())
        {
            if (!FilterSymbols || symbol.IsSelected)
            {
                GameObject g = Instantiate(ButtonSymbolPrefab, Vector3.zero, Quaternion.identity, ContentGO);
                UICardButtonTaskItem uICardButtonTaskItem = g.GetComponent<UICardButtonTaskItem>();
                // Prefabs with a task item button feed the UIPanelTask found on SequencePanel,
                // which is null when SequencePanel is unset. Other prefabs get the popup variant,
                // wired to the symbol editor and to this panel so that it can refresh the list.
                if (uICardButtonTaskItem != null)
                {
                    uICardButtonTaskItem.SetPanelCard(uIPanelCard);
                    uICardButtonTaskItem.Initialize(symbol);
                }
                else
                {
                    UISymbolSelectPopup uISymbolSelectPopup = g.GetComponent<UISymbolSelectPopup>();
                    uISymbolSelectPopup.Initialize(symbol);
                    uISymbolSelectPopup.SetPanelSymbolEdit(uIPanelSymbolNew);
                    uISymbolSelectPopup.SetCurrentRefreshSymbolList(this);
                }

                _symbols.Enqueue(g);
            }
        }
    }
}
