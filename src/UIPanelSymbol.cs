/*
 * Panel card whose card lives in the UISymbolEdit on SymbolCardObject rather than in the inherited
 * symbol list; each method fetches that component again, then hands the symbol to it or reads the
 * symbol from it.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;

public class UIPanelSymbol : UIPanelCard
{
    public GameObject SymbolCardObject; //here is the UISymbolEdit attached
    protected UISymbolEdit _uiSymbolEdit;

    //init in unity
    public void Awake() {
        _uiSymbolEdit = SymbolCardObject.GetComponent<UISymbolEdit>();
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void Initialize() {

    }

    /// <summary>
    /// Unlike the base version, nothing is cleared and currentCardId is not set.
    /// </summary>
    public override void Initialize(string symbolId) {
        BaseSymbol symbol = Injector.Resolve<App>().GetSymbolById(symbolId);
        _uiSymbolEdit = SymbolCardObject.GetComponent<UISymbolEdit>();
        _uiSymbolEdit.Initialize(symbol);
    }

    public override void Refresh(IDrawable symbol) {
        _uiSymbolEdit = SymbolCardObject.GetComponent<UISymbolEdit>();
        _uiSymbolEdit.Initialize((BaseSymbol)symbol);
    }

    /// <summary>
    /// Hides rather than overrides UIPanelCard.GetCard, so it runs only through a
    /// UIPanelSymbol-typed reference.
    /// </summary>
    public BaseSymbol GetCard() {
        _uiSymbolEdit = SymbolCardObject.GetComponent<UISymbolEdit>();
        return _uiSymbolEdit.GetCard();
    }
}
