/*
 * Shows one stored sequence as a row of cards and gives the sequence model to each row button.
 * Initialize must run before GetId or DeleteSequence, which forward the stored id to the
 * UIPanelSequences resolved from Injector.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelSequenceRow : MonoBehaviour
{
    public Transform SequenceContent;

    public GameObject SequenceCard;

    public GameObject RowButtonsPanel;

    protected int _sequenceId;

    protected UIPanelSequences _uiPanelSequences;

    protected App _app;

    public void Initialize(SequenceModel sequenceModel)
    {
        UIPanelSequences uiPanelSequences = Injector.Resolve<UIPanelSequences>();
        this._app = Injector.Resolve<App>();
        this._sequenceId = sequenceModel.id;
        this._uiPanelSequences = uiPanelSequences;

        var sequenceSymbol = SequenceModel.getSequenceSymbols(sequenceModel.id);

        LocalizationService loc = Injector.Resolve<LocalizationService>();

        foreach (var s in sequenceSymbol)
        {
            var item = Instantiate(SequenceCard, SequenceContent).GetComponent<UICardSequenceItem>();
            // Nameless symbols get the translation of their Locale key, written into the symbol
            // object itself before the card is initialised.
            if (s.Name == null || s.Name.Length == 0)
            {
                s.Name = loc.Translate(s.Locale);
            }
            
            item.Initialize(s);
        }

        var buttons = RowButtonsPanel.GetComponentsInChildren<UIButtonSequenceRow>();
        // Every UIButtonSequenceRow under RowButtonsPanel gets the same model.
        foreach (var b in buttons)
        {
            b.Initialize(sequenceModel);
        }
    }

    public int GetId()
    {
        return this._sequenceId;
    }

    public virtual void DeleteSequence()
    {
        _uiPanelSequences.DeleteSequence(this._sequenceId);
    }

}
