/*
 * Color picker variant that edits the symbol held by a UIPanelSymbol and pushes each change to the
 * UIPanelSymbolNew on PanelSymbolNew, instead of refreshing the panel card.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;

public class UIPanelColorsSymbol : UIPanelColors
{
    public GameObject PanelSymbolNew;

    // Use this for initialization
    void Start()
    {
        _uiPanelCard = PanelCard.GetComponent<UIPanelSymbol>();
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void SetFrontColorActive() {
        _isFrontColorActive = true;
    }

    public override void SetBackColorActive() {
        _isFrontColorActive = false;
    }

    protected override void _presetCardColors() {
        // The cast is needed because UIPanelSymbol.GetCard hides the base method rather than
        // overriding it; through a UIPanelCard reference, the base list-based card would be
        // returned.
        BaseSymbol symbol = ((UIPanelSymbol)_uiPanelCard).GetCard();

        if (symbol == null) {
            return;
        }

        _frontColorHex = symbol.Color1;
        _backColorHex = symbol.Color2;
    }

    public override void SetColor(string hexColor)
    {
        // Colors are re-read first, so the side not being changed keeps the card's current value.
        _presetCardColors();
        if (_isFrontColorActive)
        {
            _frontColorHex = hexColor;
        }
        else
        {
            _backColorHex = hexColor;
        }

        BaseSymbol symbol = ((UIPanelSymbol) _uiPanelCard).GetCard();
        symbol.Color1 = _frontColorHex;
        symbol.Color2 = _backColorHex;

        PanelSymbolNew.GetComponent<UIPanelSymbolNew>().RefreshSymbol(symbol);
    }
}
