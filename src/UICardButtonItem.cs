/*
 * Card button that puts a sequence symbol built from its card into the card panel held by
 * UISymbol, then plays the symbol.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;

public class UICardButtonItem : UISymbol
{
    public void OnClick()
    {
        _uiPanelCard.SetSymbol(new SequenceSymbol(symbol));
        PlaySymbol();
    }
}
