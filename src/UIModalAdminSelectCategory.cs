/*
 * Category picker modal that hides itself on Awake. Open rebuilds one button per App category and
 * shows the modal. A button's click comes back through SelectCategory, which hides the modal and
 * hands the chosen category to the callback given to Open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIModalAdminSelectCategory : MonoBehaviour
{
    public GameObject ButtonSelectCategoryPrefab;
    public Transform ContentGO;

    private App _app;
    private Action<Category> _callback;
    private Queue<GameObject> _categories = new Queue<GameObject>();

    void Awake()
    {
        Injector.Bind(this);
        gameObject.SetActive(false);
    }

    public void Open(Action<Category> callback)
    {
        _callback = callback;
        _app = Injector.Resolve<App>();
        // The queue holds the buttons from the last Open so they can be destroyed before the list
        // is rebuilt.
        while (_categories.Count > 0)
        {
            Destroy(_categories.Dequeue());
        }
        foreach (Category category in _app.Categories)
        {
            var go = Instantiate(ButtonSelectCategoryPrefab, Vector3.zero, Quaternion.identity, ContentGO);
            var ui = go.GetComponent<UIModalButtonAdminSelectCategory>();
            ui.Initialize(category);
            _categories.Enqueue(go);
        }
        gameObject.SetActive(true);
    }


    public void SelectCategory(Category category)
    {
        gameObject.SetActive(false);
        _callback.Invoke(category);
    }

}
