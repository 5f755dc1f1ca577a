/*
 * List of categories for editing. Refresh resolves the App, destroys the buttons from the previous
 * call (tracked in a queue), and creates one edit button per category in App order. Calling it
 * again replaces the list rather than adding to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelAdminCategories : MonoBehaviour
{
    public GameObject ButtonEditCategoryPrefab;
    public Transform ContentGO;

    private App _app;
    private Queue<GameObject> _categories = new Queue<GameObject>();

    void Awake()
    {
        Injector.Bind(this);
    }


    public void Refresh()
    {
        _app = Injector.Resolve<App>();
        while (_categories.Count > 0)
        {
            Destroy(_categories.Dequeue());
        }
        foreach(Category category in _app.Categories) {
            var go = Instantiate(ButtonEditCategoryPrefab, Vector3.zero, Quaternion.identity, ContentGO);
            var ui = go.GetComponent<UIButtonAdminCategory>();
            ui.Initialize(category);
            _categories.Enqueue(go);
        }
    }
}
