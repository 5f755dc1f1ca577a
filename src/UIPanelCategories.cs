/*
 * Builds one button per App category, or only the selected ones when ShowAllCategories is false,
 * and opens the first shown category in the symbols panel. Buttons created by the last Refresh are
 * kept in a queue and destroyed before rebuilding. RefreshContent rebuilds only after
 * SetNeedRefresh has marked the panel dirty, and it clears the flag either way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelCategories : MonoBehaviour, IRefreshable
{
    public GameObject ButtonCategoryPrefab;
    public Transform ContentGO;

    public Transform SymbolsPanel;

    public bool ShowAllCategories;

    private Queue<GameObject> _categories = new Queue<GameObject>();

    private App _app;

    /// <summary>
    /// Starts true, so the first RefreshContent rebuilds again even though Start already did.
    /// </summary>
    private bool _needRefresh = true;

    private void Awake()
    {
    }

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {

        _app = Injector.Resolve<App>();

        while (_categories.Count > 0)
        {
            Destroy(_categories.Dequeue());
        }

        Category firstCategory = null;
        UICategoryButton selectedButton = null;

        UIPanelSymbols uiPanelSymbols =
                SymbolsPanel.GetComponent<UIPanelSymbols>();

        foreach (var c in this._app.Categories)
        {
            Category categoryLocal = c;

            if (!ShowAllCategories)
            {
                // When an updated version of the category exists, its selection decides and it
                // replaces the App's copy on the button; e.g. an unselected App category whose
                // update is selected is shown as the update.
                Category updatedCategory = Category.GetUpdatedCategory(c.Id, c);
                if (updatedCategory == null)
                {
                    if (!c.IsSelected())
                    {
                        continue;
                    }
                } else
                {
                   if (!updatedCategory.IsSelected())
                    {
                        continue;
                    }
                   else
                    {
                        categoryLocal = updatedCategory;
                    }
                }
            }

            var button = Instantiate(ButtonCategoryPrefab, Vector3.zero, Quaternion.identity, ContentGO);
            UICategoryButton uiCategoryButton = button.GetComponent<UICategoryButton>();

            uiCategoryButton.Initialize(categoryLocal, this, uiPanelSymbols);
            _categories.Enqueue(button);

            // The first shown category gets selected; if none pass the filter, the symbols panel
            // is left unchanged.
            if (firstCategory == null)
            {
                firstCategory = categoryLocal;
                selectedButton = uiCategoryButton;
            }
        }

        if (firstCategory != null)
        {
            this.SymbolsPanel.GetComponent<UIPanelSymbols>().OpenCategory(firstCategory);
            selectedButton.Select();
        }
    }

    public void ResetSelection()
    {
        foreach (GameObject button in _categories)
        {
            button.GetComponent<UICategoryButton>().ResetSelection();
        }
    }

    public bool RefreshContent()
    {
        if (_needRefresh)
        {
            Refresh();
            _needRefresh = false;
            return true;
        }
        _needRefresh = false;
        return false;
    }

    public void SetNeedRefresh()
    {
        _needRefresh = true;
    }
}
