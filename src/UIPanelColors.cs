/*
 * Shows a grid of color tiles, one per entry of CardColor.colors. A chosen hex color is applied to
 * the front or back of the card held by the UIPanelCard on PanelCard. SetFrontColorActive and
 * SetBackColorActive pick the side, and SetColor writes both stored colors into the card and
 * refreshes the panel card.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;
using Assets.Prepared.Scripts.Util;

public class UIPanelColors : MonoBehaviour {

    public GameObject CardColorTile;

    public Transform Content;

    public GameObject PanelCard;

    protected string _frontColorHex = "";
    protected string _backColorHex = "";
    /// <summary>
    /// Selects which side SetColor writes; front by default.
    /// </summary>
    protected bool _isFrontColorActive = true;

    protected BaseSymbol _symbol;
    protected UIPanelCard _uiPanelCard;

    void Awake() {
    }

    // Use this for initialization
    void Start () {
        // Refresh needs _uiPanelCard, so it runs only after this lookup.
        _uiPanelCard = PanelCard.GetComponent<UIPanelCard>();
        Refresh ();
    }

    // Update is called once per frame
    void Update () {
    }

    public void SetSymbol(BaseSymbol symbol) {
        _frontColorHex = symbol.Color1;
        _backColorHex = symbol.Color2;
    }

    public virtual void SetFrontColorActive() {
        _isFrontColorActive = true;
    }

    public virtual void SetBackColorActive() {
        _isFrontColorActive = false;
    }

    protected bool IsFrontColorActive() {
        return _isFrontColorActive;
    }

    protected virtual void _presetCardColors() {
        SequenceSymbol symbol = _uiPanelCard.GetCard();

        if(symbol == null) {
            return;
        }

        _frontColorHex = symbol.Color1;
        _backColorHex = symbol.Color2;
    }

    public void Refresh() {
        _presetCardColors();
        // Tiles are added without removing existing children of Content, so each call adds a full
        // new set.
        foreach (string color in CardColor.colors) {
            GameObject newTile = Instantiate(CardColorTile, Content);
            newTile.GetComponent<UICardColorTile>().Initialize(color, this);
            Image image = newTile.GetComponent<Image>();
            image.color = CardColor.GetColorFromHexStr(color);
        }
    }

    public virtual void SetColor(string hexColor) {
        if (_isFrontColorActive) {
            _frontColorHex = hexColor;
        } else {
            _backColorHex = hexColor;
        }

        // Both colors are written back; e.g. with the back side active and hex X, Color2 becomes X
        // and Color1 gets the front value read at the last Refresh or SetSymbol.
        SequenceSymbol symbol= _uiPanelCard.GetCard();
        symbol.Color1 = _frontColorHex;
        symbol.Color2 = _backColorHex;

        // Through UIPanelCard.Refresh this rebuilds the card item and shows the color picker
        // again.
        _uiPanelCard.Refresh(symbol);
    }
}
