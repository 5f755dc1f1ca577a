/*
 * Fills a symbol panel for printing. Opening a category destroys the buttons made for the previous
 * category, then creates one print button per symbol of the new category and queues each one so
 * the next call can remove it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelSymbolsPrint : UIPanelSymbols
{
    void Start()
    {
    }

    void Update()
    {
        
    }

    public override void OpenCategory(Category category)
    {
        _category = category;
        while (_symbols.Count > 0)
            GameObject.Destroy(_symbols.Dequeue());
        
        foreach (Model.Symbol.BaseSymbol symbol in _category.GetSymbols())
        {
            GameObject g = Instantiate(ButtonSymbolPrefab, ContentGO);
            g.GetComponent<UISymbolSelectPrint>().Initialize(symbol);
            _symbols.Enqueue(g);
        }
    }
}
