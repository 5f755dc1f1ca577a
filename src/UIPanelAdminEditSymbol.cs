/*
 * Editor for an existing symbol. OpenSymbol clears the preview, binds the category button, remove
 * button, name field and both layer color pickers to the symbol, and then draws it. Category
 * changes and removal update the owning category and save the configuration.
 */
using Model.Symbol;
using UnityEngine;

public class UIPanelAdminEditSymbol : MonoBehaviour
{
    public UIInputSymbolName UIInputSymbolName;
    public Transform ImageContainer;
    public UILayerColorPicker UILayerColorPicker1;
    public UILayerColorPicker UILayerColorPicker2;
    public UIButtonAdminSelectCategory UIButtonAdminSelectCategory;
    public UIButtonAdminRemoveSymbol UIButtonAdminRemoveSymbol;

    private BaseSymbol _symbol;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void OpenSymbol(BaseSymbol symbol)
    {
        // Clear the old preview children before this symbol is drawn.
        foreach (Transform child in ImageContainer.transform)
        {
            Destroy(child.gameObject);
        }
        _symbol = symbol;
        UIButtonAdminSelectCategory.Initialize(Injector.Resolve<App>().GetCategoryById(_symbol.CategoryId), ChangeCategory);
        UIButtonAdminRemoveSymbol.Initialize();
        UIInputSymbolName.Initialize(symbol);
        UILayerColorPicker1.Initialize(symbol, Draw);
        UILayerColorPicker2.Initialize(symbol, Draw);
        Draw();
    }

    private void Draw()
    {
        var drawingService = Injector.Resolve<DrawingService>();
        drawingService.Draw(_symbol, ImageContainer);
    }

    private void ChangeCategory(Category newCategory)
    {
        // Remove the symbol from its old category before changing CategoryId, because this lookup
        // uses the current id; only after that is it added to the new category.
        Injector.Resolve<App>().GetCategoryById(_symbol.CategoryId).RemoveSymbol(_symbol);
        _symbol.CategoryId = newCategory.Id;
        newCategory.AddSymbol(_symbol);
        Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
    }

    /// <summary>
    /// Takes the symbol out of its category, saves, and goes back one screen.
    /// </summary>
    public void RemoveSymbol()
    {
        Injector.Resolve<App>().GetCategoryById(_symbol.CategoryId).RemoveSymbol(_symbol);
        Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
        Injector.Resolve<UIAdminManager>().Back();
    }
}
