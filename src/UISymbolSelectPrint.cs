/*
 * Symbol tile for the print list. Its checkbox state comes from UIPanelPrintManage's selection.
 * Toggling updates that selection and asks the registered refreshables, such as the selected-print
 * list, to rebuild.
 */
using Model.Symbol;
using UnityEngine;

public class UISymbolSelectPrint : UISymbolBase
{
    protected BaseSymbol _symbol;
    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void Initialize(BaseSymbol symbol)
    {
        _symbol = symbol;
        // Writes the current state back and paints the button before the base draws the picture
        // and name.
        SetSelected(UIPanelPrintManage.IsSelected(_symbol));
        base.Initialize(symbol);
    }

    public void ToggleSelect()
    {
        bool selected = !UIPanelPrintManage.IsSelected(_symbol);
        SetSelected(selected);
        UIPanelPrintManage.RefreshRefreshables();
    }

    public void SetSelected(bool selected)
    {
        // Every repaint also stores the state, so this is the one path for both the selection and
        // the button.
        UIPanelPrintManage.SetSelected(_symbol, selected);
        UISymbolSelectButton selectButton = GetComponentInChildren<UISymbolSelectButton>();
        selectButton.Initialize(selected);
    }
}
