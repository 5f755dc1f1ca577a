/*
 * Card button that sets a task symbol on its panel; that panel must be a UIPanelTask, or the cast
 * throws.
 */
using Model.Symbol;
using UnityEngine;

public class UICardButtonTaskItem : UISymbol
{
    public void OnClick()
    {
        ((UIPanelTask)_uiPanelCard).SetSymbol(new TaskSymbol(symbol));
        PlaySymbol();
    }
}
