using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel for a card being created. It reuses the edit item already in its children instead of
/// instantiating the prefab.
/// </summary>
public class UIPanelCardNew : UIPanelCard {

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void Initialize()
    {
        BaseSymbol symbol = new BaseSymbol();
        symbol.IsCustom = true;
        // force replaces any symbol left over from a previous card.
        ResetSymbol(symbol, true);
    }

    public override void Refresh(IDrawable symbol) {
        ResetSymbol((BaseSymbol)symbol);
    }

    public void ResetSymbol(BaseSymbol symbol, bool force = false)
    {
        UICardSequenceItemEdit uiCardSequenceItemEdit = GetComponentInChildren<UICardSequenceItemEdit>();
        uiCardSequenceItemEdit.SetPanelCard(this);

        // The child item is queued only once, so repeated resets add no duplicates.
        if (_symbolGOs.Count == 0) {
            _symbolGOs.Enqueue(uiCardSequenceItemEdit.gameObject);
        }

        // Without force, an existing first symbol is kept, so Refresh only redraws the item and
        // the name field.
        if (_symbols.Count == 0) {
            _symbols.Add(new SequenceSymbol(symbol));
        } else if (force) {
            _symbols[0] = new SequenceSymbol(symbol);
        }
        // The item edits the stored card, so a name typed into it is the one GetCard returns.
        uiCardSequenceItemEdit.Initialize((BaseSymbol)_symbols[0]);

        InputField input = uiCardSequenceItemEdit.gameObject.GetComponentInChildren<InputField>();
        if (input != null)
        {
            input.text = symbol.Name;
        }
    }
}
