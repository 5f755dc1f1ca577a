/*
 * Category tile whose click opens a popup with actions to toggle, edit or remove the category.
 * Toggling persists the selection the same way the base tile's click does.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICategoryItemPopup : UICategoryItem
{
    public GameObject Popup;
    protected IRefreshable _refreshCategoryList;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void OnClick()
    {
        TogglePopup();
    }

    public void SetCurrentRefreshCategoryList(IRefreshable refreshCategoryList)
    {
        _refreshCategoryList = refreshCategoryList;
    }

    public void TogglePopup()
    {        
        if (Popup.activeSelf)
            Popup.SetActive(false);
        else
        {
            Popup.SetActive(true);
        }
    }

    public void ToggleCategoryActive()
    {
        _category.SetSelected(!_category.IsSelected(), false);
        gameObject.GetComponentInChildren<UICategorySelectButton>().Initialize(_category.IsSelected());

        _persistCategory();
        Injector.Resolve<UIGlobal>().RefreshCategories();
    }

    public void RemoveCategory()
    {
        // Removal is refused with a dialog while the category still has symbols.
        if (_category.GetSymbolsCount()== 0)
        {
            var app = Injector.Resolve<App>();
            app.RemoveCategoryById(_category.Id);
            Injector.Resolve<UIGlobal>().RefreshCategories();
            // Besides flagging the global category panels, the registered owning list, if any, has
            // its RefreshContent called straight away; the configuration is saved afterwards.
            if (_refreshCategoryList != null)
                _refreshCategoryList.RefreshContent();

            app.SaveConfig();

        }
        else
            UIPopupDialog.Instance.SetTitle("Vymazanie kategórie").SetMessage("Kategóriu nie je možné vymazať, pokial obsahuje karty. Najskôr odoberte karty z kategórie a potom vymažte kategóriu.").Show();
    }
    public void EditCategory()
    {
        // Editing goes through the UIPanelManageCategory resolved from Injector, by category id.
        Injector.Resolve<UIPanelManageCategory>().EditCategory(_category.Id);
    }
}
