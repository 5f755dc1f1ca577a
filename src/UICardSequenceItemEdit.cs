/*
 * Editable sequence card that copies its input field text into the symbol name, creating an empty
 * symbol first if none is set.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Model.Symbol;

public class UICardSequenceItemEdit : UICardSequenceItem
{
    public void UpdateName()
    {
        InputField field = gameObject.GetComponentInChildren<InputField>();
        if (field == null)
            return;
        if(symbol == null)
            symbol = new BaseSymbol();
        symbol.Name = field.text;
    }
}
