/*
 * Category list panel that creates one button per app category and keeps them in a queue so they
 * can be destroyed on rebuild. Refresh is lazy: SetNeedRefresh only sets a flag, and
 * RefreshContent rebuilds when the flag is set. The flag starts set, so the first call builds the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICategoriesSelectPanel : MonoBehaviour, IRefreshable
{
    public GameObject CategorySelectButton; 
    public Transform CategoriesContainer;
    public GameObject Canvas;
    protected Queue<GameObject> _categories = new Queue<GameObject>();
    protected bool _needRefresh = true;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public virtual void Initialize()
    {
        var app = Injector.Resolve<App>();

        Clear();
        foreach (var category in app.Categories)
        {
            var g = Object.Instantiate(CategorySelectButton, CategoriesContainer);

            var item = g.GetComponent<UICategoryItemPopup>();
            // Popup items are checked first because UICategoryItemPopup derives from
            // UICategoryItem; only popup items get this panel as their refresh target.
            if (item != null)
            {
                item.Initialize(category);
                item.SetCurrentRefreshCategoryList(this);
            }
            else
            {
                var itemWOpopUp = g.GetComponent<UICategoryItem>();
                itemWOpopUp.Initialize(category);
            }
            _categories.Enqueue(g);
        }
    }

    public virtual bool RefreshContent()
    {
        if (_needRefresh)
        {
            Clear();
            Initialize();
            _needRefresh = false;
            return true;
        }
        else
        {
            _needRefresh = false;
            return false;
        }
    }

    protected void Clear()
    {
        while (_categories.Count > 0)
        {
            // Only objects created by Initialize are destroyed; other children of the container
            // stay.
            Destroy(_categories.Dequeue());
        }
    }
    public void EditCategory(Category category)
    {
        Canvas.GetComponent<UIState>().ShowPanelCategoryEdit();
    }

    public void SetNeedRefresh()
    {
        _needRefresh = true;
    }
}
