/*
 * Shows a symbol in a sequence and plays it on click, also configuring its optional and-marker
 * toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Model.Symbol;

public class UICardSequenceItem : UISymbol
{
    public bool ReadOnly;

    public virtual void Initialize(SequenceSymbol symbol)
    {
        UICardAndButton and = gameObject.GetComponentInChildren<UICardAndButton>(true);
        if(and != null )
        {
            // Read-only has to be set before Initialize, which reads it.
            and.SetRO(ReadOnly);
            and.Initialize(symbol.hasAnd);
        }
        
        base.Initialize(symbol);
    }

    public virtual void OnClick()
    {
        PlaySymbol();
    }
}
