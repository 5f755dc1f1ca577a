/*
 * One entry of the situation list. It draws its template for the current gender through
 * DrawingServiceSituation. A click sends ItemClicked with its TemplateListItem up the hierarchy
 * and plays the template's audio.
 */
using UnityEngine;

public class UISituationTemplateListItem : MonoBehaviour, IEmotionItemClick
{
    protected UISituationTemplateList.TemplateListItem _templateItem;
    /// <summary>
    /// Static, so all items share one resolved drawing service and one App.
    /// </summary>
    protected static DrawingServiceSituation _dss = null;

    protected static App _app = null;
    
    private void Start()
    {
    }

    private void Update()
    {
        
    }

    public void Initialize(UISituationTemplateList.TemplateListItem situatonTemplate)
    {
        _templateItem = situatonTemplate;
        _dss = _GetDrawingServiceSituation();
        _dss.DrawSituationTemplateListItem(_templateItem.Template, _GetApp().Gender, this.gameObject);
    }
    
    protected DrawingServiceSituation _GetDrawingServiceSituation()
    {
        if (_dss == null)
        {
            _dss = Injector.Resolve<DrawingServiceSituation>();
        }
        return _dss;
    }
    protected App _GetApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }
        return _app;
    }
    public virtual void ItemClick()
    {
        // SendMessageUpwards calls ItemClicked on this object and its ancestors, such as
        // UISituationTemplatesPanel. Audio is skipped for a null or empty template name.
        SendMessageUpwards("ItemClicked", _templateItem);
        if (_templateItem.Template != null && _templateItem.Template.Length > 0)
        {
            AudioUtil.PlaySituationTemplateAudioClip(_templateItem.Template);
        }
    }
}
