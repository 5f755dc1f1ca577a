/*
 * Fills its ScrollRect with one list-item prefab per active situation, following App's ordered
 * list. Each item is drawn by UISituationTemplateListItem from App's template data. Every
 * Initialize destroys the previous items first. RefreshContent always rebuilds, so SetNeedRefresh
 * has nothing to record.
 */
using System.Collections.Generic;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using UnityEngine.UI;

public class UISituationTemplateList : MonoBehaviour, IRefreshable
{
    public GameObject ListItemPrefab;
    
    protected string _situationTemplatesListResource = "Situations/templates/situations";
    protected Dictionary<string, TemplateListItem> _situationTemplates;
    /// <summary>
    /// Static, so after the first resolve every list instance and subclass shares the App lookup.
    /// </summary>
    protected static App _app = null;
    
    private void Start()
    {
    }

    private void Update()
    {
        
    }

    public virtual void Initialize()
    {
        List<string> situations = _GetApp().GetOrderedSituationsList();
        
        ScrollRect scrollRect = this.gameObject.GetComponent<ScrollRect>();
        if (scrollRect.content.transform.childCount > 0)
        {
            // Destroying while iterating is allowed because Destroy only marks the objects; they
            // are removed after the frame.
            foreach (Transform child in scrollRect.content.transform)
            {
                Destroy(child.gameObject);
            }
        }

        foreach (string situation in situations)
        {
            // Inactive situations are skipped here; the picker subclass lists them all.
            if (_GetApp().IsActiveSituation(situation))
            {
                GameObject item = Instantiate(ListItemPrefab, scrollRect.content.transform);
                item.name = situation;
                UISituationTemplateListItem templateItem = item.GetComponent<UISituationTemplateListItem>();
                templateItem.Initialize(_GetApp().GetSituationTemplate(situation));
            }
        }
    }

    /// <summary>
    /// One template's data: two sets of placement fields, On… and Ona…, chosen by App.Gender in the
    /// detail view, given in 1200×848 design pixels.
    /// </summary>
    public class TemplateListItem
    {
        public string Template;
        public int OnNovaSirka;
        public int OnPosX;
        public int OnPosY;
        public int OnaNovaSirka;
        public int OnaPosX;
        public int OnaPosY;
        public string Emotion;
        public string Zvuk;
        public string Text;
    }

    protected static App _GetApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }

        return _app;
    }

    public bool RefreshContent()
    {
        Initialize();
        return true;
    }

    public void SetNeedRefresh()
    {
    }
}
