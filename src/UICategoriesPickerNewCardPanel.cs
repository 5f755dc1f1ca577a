/*
 * Category picker for new cards, holding one selectable button per app category. Selection lives
 * on the buttons and is read back through GetSelectedCategories. Initialize rebuilds the buttons.
 * The setter methods build them first if that never ran, then mark either a single category or
 * every category the given symbol belongs to.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICategoriesPickerNewCardPanel : UICategoriesSelectPanel
{
    Model.Symbol.BaseSymbol symbol;
    bool _isInitialized = false;
    public void Initialize(Model.Symbol.BaseSymbol symbol)
    {
        this.symbol = symbol;
        Initialize();
        // Rebuilt buttons start unselected, so the symbol's categories are applied after the
        // rebuild.
        SetSelectedSymbolCategories(symbol.Id);
    }

    public override void Initialize()
    {
        ClearContent();

        _isInitialized = true;

        var app = Injector.Resolve<App>();

        foreach (var category in app.Categories)
        {
            var g = Object.Instantiate(CategorySelectButton, CategoriesContainer);

            var item = g.GetComponent<UICategoryItemNewCard>();
            item.Initialize(category);
        }
    }

    public List<Category> GetSelectedCategories()
    {
        List<Category> selected = new List<Category>();
        var categoryButtons = CategoriesContainer.GetComponentsInChildren<UICategoryItemNewCard>();
        foreach(var cat in categoryButtons)
        {
            if (cat.IsSelected())
                selected.Add(cat.GetCategory());
        }
        return selected;
    }

    public void ClearSelected()
    {
        var categoryButtons = CategoriesContainer.GetComponentsInChildren<UICategoryItemNewCard>();
        foreach (var cat in categoryButtons)
        {
            if (cat.IsSelected())
                cat.SetSelected(false);
        }
    }

    public void SetSelectedCategory(string categoryId)
    {
        if (!_isInitialized)
            Initialize();

        var categoryButtons = CategoriesContainer.GetComponentsInChildren<UICategoryItemNewCard>();
        foreach (var cat in categoryButtons)
        {
            // Leaves selected exactly the buttons whose id matches; with no match, all end up
            // unselected.
            if(cat.GetCategory().Id == categoryId)
                cat.SetSelected(true);
            else
                cat.SetSelected(false);
        }
    }

    public void SetSelectedSymbolCategories(string symbolId)
    {
        if (!_isInitialized)
            Initialize();

        var app = Injector.Resolve<App>();
        var categoryButtons = CategoriesContainer.GetComponentsInChildren<UICategoryItemNewCard>();

        var symbolCategories = app.GetSymbolCategories(symbolId);
        foreach (var cat in categoryButtons)
        {
            // A button is selected when its category id appears in the symbol's category list.
            if (symbolCategories.IndexOf(cat.GetCategory().Id)>=0)
                cat.SetSelected(true);
            else
                cat.SetSelected(false);
        }
    }

    public void ClearContent()
    {
        // The count is captured once and walked down from the last child, because Destroy only
        // takes effect at the end of the frame and childCount would not drop inside the loop.
        int count = CategoriesContainer.transform.childCount;
        while (count > 0)
        {
            Destroy(CategoriesContainer.transform.GetChild(--count).gameObject);
        }
    }

    public override bool RefreshContent()
    {
        // Replaces the base logic without calling it; after a rebuild, the stored symbol's
        // categories are selected again.
        if (_needRefresh)
        {
            _needRefresh = false;
            Initialize();
            if (symbol != null)
                SetSelectedSymbolCategories(symbol.Id);
            return true;
        }
        else
        {
            _needRefresh = false;
            return false;
        }
    }
}
