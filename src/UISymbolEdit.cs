/*
 * Holds the BaseSymbol being edited and shows it. Initialize draws its picture into ImageContainer
 * through DrawingService and fills the name label and input. GetCard hands out the symbol and
 * creates a custom one with id "-1" when none is held.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;
using Assets.Prepared.Scripts.Util;
using System;
using System.Globalization;
using UnityEngine.EventSystems;

public class UISymbolEdit : MonoBehaviour {

    public Transform ImageContainer;

    public Text Text;

    public GameObject Input;

    protected BaseSymbol _symbol;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update ()
    {
    }

    public void Initialize() {

    }

    public void Initialize(BaseSymbol symbol) {
        _symbol = symbol;

        DrawingService service = Injector.Resolve<DrawingService>();
        service.DrawPrepared(symbol, ImageContainer, ImageContainer.gameObject);

        // A null name leaves the label and input showing their previous text.
        if (symbol.Name != null) {
            // A fixed en-US culture keeps uppercasing independent of the device culture.
            Text.text = symbol.Name.ToUpper(new CultureInfo("en-US", false));
            Input.GetComponent<InputField>().text = Text.text;
        }
    }

    public void UpdateName()
    {
        InputField input = gameObject.GetComponentInChildren<InputField>();

        if (input == null)
        {
            return;
        }

        BaseSymbol symbol = GetCard();
        // The raw input text is stored, without the uppercasing that Initialize applies to the
        // label.
        symbol.Name = input.text;
    }

    public BaseSymbol GetCard(bool forceNew = false) {
        if(_symbol == null | forceNew) {
            _symbol = new BaseSymbol();
            _symbol.Id = "-1";
            _symbol.IsCustom = true;
        }
        return _symbol;
    }

    public void Clear() {
        // With no symbol held, Clear does nothing; otherwise it replaces the symbol with a new
        // custom one and redraws.
        if(_symbol == null) {
            return;
        }

        _symbol = GetCard(true);
        Initialize(_symbol);
    }
}
