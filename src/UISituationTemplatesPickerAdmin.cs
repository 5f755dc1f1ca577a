/*
 * Admin panel for choosing which situations are active and in what order. It handles the select,
 * unselect and edit messages from picker items and the position-change call, updating App and
 * saving the config after each change.
 */
using UnityEngine;

public class UISituationTemplatesPickerAdmin : UISituationTemplatesPanel
{
    protected App _app;

    public void SetItemSelected(UISituationTemplateList.TemplateListItem templateItem)
    {
        _GetApp().AddActiveSituation(templateItem.Template);
        _GetApp().SaveConfig();
    }

    public void SetItemUnselected(UISituationTemplateList.TemplateListItem templateItem)
    {
        _GetApp().RemoveActiveSituation(templateItem.Template);
        _GetApp().SaveConfig();
    }

    public void SituationPositionChanged(RectTransform situationT)
    {
        // Passes the item's object name and its new sibling index; the config is saved only when
        // ReorderSituation reports a change.
        if (_GetApp().ReorderSituation(situationT.gameObject.name, situationT.GetSiblingIndex()))
        {
            _GetApp().SaveConfig();
        }
    }
    
    public void EditItem(UISituationTemplateList.TemplateListItem templateItem)
    {
        // Opens the admin detail variant, which preselects the stored emotion.
        DetailPanel.GetComponent<UISituationTemplateDetailEditAdmin>().Initialize(templateItem);
        Canvas.GetComponent<UIState>().ShowSituationTemplateDetailEditAdmin();
    }
    
    protected App _GetApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }

        return _app;
    }
}
