/*
 * Keeps a static selection of symbols, compared by Id, plus a static list of refreshable views,
 * both shared by every instance. SetSelected adds or removes by Id without creating duplicates.
 * GetSelected hands out the live list rather than a copy. Views registered through
 * RegisterRefreshable are refreshed together by RefreshRefreshables.
 */
using System.Collections.Generic;
using Model.Symbol;
using UnityEngine;

public class UIPanelPrintManage : MonoBehaviour
{
    protected static List<IRefreshable> _refreshables = new List<IRefreshable>();

    protected static List<BaseSymbol> _printSelectedSymbols = new List<BaseSymbol>();

    void Start()
    {

    }

    void Update()
    {

    }
    public static void SetSelected(BaseSymbol symbol, bool selected)
    {
        if (selected)
        {
            _addSymbol(symbol);
        }
        else
        {
            _removeSymbol(symbol);
        }
    }

    /// <summary>
    /// Matching is by Id, so a different object with the same Id counts as selected.
    /// </summary>
    public static bool IsSelected(BaseSymbol symbol)
    {
        foreach (var s in _printSelectedSymbols)
        {
            if (s.Id == symbol.Id)
                return true;
        }

        return false;

    }

    public static void ClearSelectedAll()
    {
        _printSelectedSymbols.Clear();
    }

    public static List<BaseSymbol> GetSelected()
    {
        return _printSelectedSymbols;
    }

    protected static void _addSymbol(BaseSymbol symbol)
    {
        bool alreadyIn = false;
        // Any earlier entry with the same Id blocks the add, so each Id appears at most once.
        for (int i = 0; i < _printSelectedSymbols.Count; i++)
        {
            if (_printSelectedSymbols[i].Id == symbol.Id)
            {
                alreadyIn = true;
            }
        }

        if (alreadyIn)
        {
            return;
        }

        _printSelectedSymbols.Add(symbol);
    }

    protected static void _removeSymbol(BaseSymbol symbol)
    {
        // While entries only arrive through _addSymbol, at most one matches, so a single RemoveAt
        // runs.
        for (int i = 0; i < _printSelectedSymbols.Count; i++)
        {
            if (_printSelectedSymbols[i].Id == symbol.Id)
            {
                _printSelectedSymbols.RemoveAt(i);
            }
        }
    }

    public static void RegisterRefreshable(IRefreshable refreshable)
    {
        _refreshables.Add(refreshable);
    }

    /// <summary>
    /// Marks each registered view dirty before asking it to rebuild, as UIState.RefreshAdmin does.
    /// Entries are never unregistered, so destroyed panels stay in the list.
    /// </summary>
    public static void RefreshRefreshables()
    {
        foreach (IRefreshable r in _refreshables)
        {
            if (r != null)
            {
                r.SetNeedRefresh();
                r.RefreshContent();
            }
        }
    }
}
