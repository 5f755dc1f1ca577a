/*
 * Builds the situation list under SAPanel/SituationTemplateList at Start. When a list item reports
 * a click, it loads that template into the detail panel and asks UIState to show it.
 */
using UnityEngine;

public class UISituationTemplatesPanel : MonoBehaviour
{
    public GameObject DetailPanel;
    public GameObject Canvas;
    
    void Start()
    {
        Initialize();
    }

    void Update()
    {
        
    }

    public void Initialize()
    {
        transform.Find("SAPanel").Find("SituationTemplateList").gameObject.GetComponent<UISituationTemplateList>().Initialize();        
    }
    
    /// <summary>
    /// Receives the ItemClicked message sent upward by list items; the detail is initialized before
    /// the panel is shown.
    /// </summary>
    public virtual void ItemClicked(UISituationTemplateList.TemplateListItem templateItem)
    {
        DetailPanel.GetComponent<UISituationTemplateDetail>().Initialize(templateItem);
        Canvas.GetComponent<UIState>().ShowPanelSituationTemplateDetail();
    }
}
