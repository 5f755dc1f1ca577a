/*
 * Selectable list entry for the admin picker. It tracks a selected flag, mirrors it on the child
 * UISymbolSelectButton, and reports toggles and edit requests upward by message.
 */
using UnityEngine;

public class UISituationTemplateListItemPicker : UISituationTemplateListItem
{
    private bool _selected = false;
    private void Start()
    {
    }

    private void Update()
    {
        
    }

    public void Initialize(UISituationTemplateList.TemplateListItem situatonTemplate, bool selected)
    {
        // Redraws the item and then applies the flag; ItemClick reuses this to repaint after
        // toggling.
        Initialize(situatonTemplate);
        _selected = selected;
        GetComponentInChildren<UISymbolSelectButton>().Initialize(_selected);
    }

    public override void ItemClick()
    {
        _selected = !_selected;
        Initialize(_templateItem, _selected);
        if (_selected)
        {
            // UISituationTemplatesPickerAdmin handles these messages by adding or removing the
            // situation from the active set and saving.
            SendMessageUpwards("SetItemSelected", _templateItem);
        }
        else
        {
            SendMessageUpwards("SetItemUnselected", _templateItem);
        }
    }

    public void EditClick()
    {
        SendMessageUpwards("EditItem", _templateItem);
    }
}
