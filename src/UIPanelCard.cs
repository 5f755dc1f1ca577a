/*
 * Holds a card as a list of SequenceSymbol objects, each paired with an item GameObject built from
 * a prefab under ContentGO. Initialize looks a card up by id through the resolved App, while
 * Refresh takes a ready symbol; both clear the panel first and then go through SetSymbol, which
 * builds the item and switches the card manager to its color picker. The color and image panels
 * read the card through GetCard. PlaySequence plays the symbols in order through the PlaySymbol
 * hook.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Model.Symbol;

public class UIPanelCard : MonoBehaviour {

    public bool AutoClearSequence = true;

    public GameObject ItemSequenceSymbolPrefab;

    public Transform ContentGO;

    /// <summary>
    /// SetSymbol adds item objects and symbols together, so the queue and the list stay in the same
    /// order.
    /// </summary>
    protected Queue<GameObject> _symbolGOs = new Queue<GameObject>();

    protected List<SequenceSymbol> _symbols = new List<SequenceSymbol>();

    protected string currentCardId;

    public virtual void Initialize(string cardId) {
        Clear();
        currentCardId = cardId;
        // The looked-up symbol must be a SequenceSymbol, or this cast throws.
        SequenceSymbol symbol = (SequenceSymbol) Injector.Resolve<App>().GetSymbolById(cardId);
        symbol = (SequenceSymbol) BaseSymbol.getUpdatedSymbol(cardId, symbol);
        SetSymbol(symbol);
    }

    public virtual void Refresh(IDrawable symbol) {
        Clear();
        SetSymbol((SequenceSymbol) symbol);
        // The id is set after Clear, because Clear may reset it.
        currentCardId = ((BaseSymbol)symbol).Id;
    }

    public virtual SequenceSymbol GetCard() {
        // An empty panel gets a custom card with id "-1", so callers have a symbol to edit even
        // before any card is loaded.
        if (_symbols.Count <= 0) {
            SequenceSymbol symbol = new SequenceSymbol();
            symbol.IsCustom = true;
            symbol.Id = "-1";
            _symbols.Add(symbol);
        } else if(_symbols.Count == 1 && _symbols[0].Id == "") {
            _symbols[0].IsCustom = true;
            _symbols[0].Id = "-1";
        }

        return _symbols[0];
    }

    public virtual void SetSymbol(SequenceSymbol symbol) {
        // With AutoClearSequence the panel holds at most one symbol (GetCard's placeholder, which
        // has no item, is cleared too); without it, each call appends to the sequence.
        if (_symbols.Count >= 1 && AutoClearSequence) {
            Clear();
        }

        GameObject gameObject = Instantiate(ItemSequenceSymbolPrefab, Vector3.zero, Quaternion.identity, ContentGO);

        UICardSequenceItemEdit uiCardSequenceItemEdit = gameObject.GetComponent<UICardSequenceItemEdit>();

        // Edit items are preferred; otherwise the prefab must carry a UICardSequenceItemPopup.
        if(uiCardSequenceItemEdit != null) {
            uiCardSequenceItemEdit.SetPanelCard(this);
            uiCardSequenceItemEdit.Initialize(symbol);
        } else {
            UICardSequenceItemPopup uiCardSequenceItemPopup = gameObject.GetComponent<UICardSequenceItemPopup>();
            uiCardSequenceItemPopup.SetPanelCard(this);
            uiCardSequenceItemPopup.Initialize(symbol);
        }

        _symbolGOs.Enqueue(gameObject);
        _symbols.Add(symbol);

        InputField input = gameObject.GetComponentInChildren<InputField>();
        if(input != null) {
            input.text = symbol.Name;
        }

        // Skipped when resolution returns null.
        UIStateManageCard manageCard = Injector.Resolve<UIStateManageCard>();
        if(manageCard != null) {
            manageCard.ShowColorPicker();
        }
    }

    /// <summary>
    /// Empty here, so the base panel's sequence plays nothing unless a subclass overrides it.
    /// </summary>
    protected virtual void PlaySymbol(BaseSymbol symbol) {
    }

    public virtual void PlaySequence() {
        StartCoroutine(PlaySequenceCoroutine());
    }

    protected IEnumerator PlaySequenceCoroutine() {
        // Does nothing if audio is already playing, so a second tap does not start a parallel run.
        if(AudioUtil.IsPlaying()) {
            yield break;
        }

        // Symbols play one after another. The next starts only once AudioUtil reports silence,
        // which is checked once per frame.
        // A copy, so a card changed or cleared while audio plays does not break the loop.
        foreach(BaseSymbol symbol in _symbols.ToArray())
        {
            PlaySymbol(symbol);
            while(AudioUtil.IsPlaying()) {
                yield return null;
            }
        }
    }

    public virtual void Clear() {
        _symbols.Clear();
        // currentCardId is reset only when no item objects exist; when items are present they are
        // destroyed and the id is kept.
        if(_symbolGOs.Count == 0) {
            currentCardId = "";
            return;
        }
        while(_symbolGOs.Count > 0) {
            Destroy(_symbolGOs.Dequeue());
        }
    }
}
