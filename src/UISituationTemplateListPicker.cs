using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Admin list: shows every situation, active or not, so they can be toggled and reordered.
/// </summary>
public class UISituationTemplateListPicker : UISituationTemplateList
{
    private void Start()
    {
    }

    private void Update()
    {
        
    }

    public override void Initialize()
    {
        var situations = _GetApp().GetOrderedSituationsList();

        ScrollRect scrollRect = this.gameObject.GetComponent<ScrollRect>();
        if (scrollRect.content.transform.childCount > 0)
        {
            foreach (Transform child in scrollRect.content.transform)
            {
                Destroy(child.gameObject);
            }
        }

        foreach (string situation in situations)
        {
            // Renames the prefab asset itself before cloning, so the clone is named by the situation
            // key with Unity's "(Clone)" suffix, which ReorderSituation cuts off.
            ListItemPrefab.name = situation;
            GameObject item = Instantiate(ListItemPrefab, scrollRect.content.transform);
            UISituationTemplateListItemPicker templateItem = item.GetComponent<UISituationTemplateListItemPicker>();
            // The active flag sets the initial selected state of each tile.
            templateItem.Initialize(_GetApp().GetSituationTemplate(situation), _GetApp().IsActiveSituation(situation));
        }
    }
}
