/*
 * Base UI component for one symbol card. Initialize stores the symbol, shows its name in upper
 * case and has DrawingService draw its image into ImageContainer. The stored symbol is what
 * GetSymbol returns and what PlaySymbol uses.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class UISymbol : MonoBehaviour
{
    public Transform ImageContainer;
    public Text Text;

    protected DrawingService _drawingService;
    protected Model.Symbol.BaseSymbol symbol;
    protected UIPanelCard _uiPanelCard;
    protected AudioClip _audioClip;


    public void SetPanelCard(UIPanelCard uiPanelCard)
    {
        _uiPanelCard = uiPanelCard;
    }

    public virtual void Initialize(Model.Symbol.BaseSymbol symbol)
    {
        this.symbol = symbol;
        if (symbol.Name != null)
            Text.text = symbol.Name.ToUpper(new CultureInfo("en-US", false));
        _drawingService = Injector.Resolve<DrawingService>();
        _drawingService.DrawSimple(symbol, ImageContainer, gameObject);
    }

    public Model.Symbol.BaseSymbol GetSymbol()
    {
        return symbol;
    }

    public bool HasAnd()
    {
        // Expects a UICardAndButton among the card's children.
        return gameObject.GetComponentInChildren<UICardAndButton>().HasAnd();
    }

    public void PlaySymbol()
    {
        // Nothing plays when there is no symbol or when its sound name is missing or empty.
        if (symbol != null && symbol.Sound != null && symbol.Sound.Length > 0)
        {
            AudioUtil.PlaySymbolAudioClip(symbol.Sound, this);
        }        
    }
}
