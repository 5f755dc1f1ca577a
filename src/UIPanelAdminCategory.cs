/*
 * Detail view of one category. OpenCategory stores the category, sets up its edit and remove
 * buttons, draws its image and title, and rebuilds one button per symbol. RemoveCategory and
 * Refresh depend on the state OpenCategory sets, so it has to run first.
 */
using System.Collections.Generic;
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminCategory : MonoBehaviour
{
    public GameObject ButtonAdminSymbolPrefab;
    public Transform ContentGO;
    public Transform ImageContainer;
    public Text Text;
    public UIButtonAdminEditCategory UiButtonAdminEditCategory;
    public UIButtonAdminRemoveCategory UiButtonAdminRemoveCategory;

    private DrawingService _drawingService;

    private Category _category;
    private UIAdminManager _uiAdminManager;
    private App _app;
    private Queue<GameObject> _symbols = new Queue<GameObject>();

    void Awake()
    {
        Injector.Bind(this);
    }

    public void OpenCategory(Category category)
    {
        _category = category;
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
        _app = Injector.Resolve<App>();
        UiButtonAdminEditCategory.Initialize(_category);
        UiButtonAdminRemoveCategory.Initialize();
        _drawingService = Injector.Resolve<DrawingService>();
        _drawingService.Draw(_category, ImageContainer);
        Text.text = _category.Name;
        // Destroy the symbol buttons of the previously opened category before listing this one.
        while (_symbols.Count > 0)
        {
            Destroy(_symbols.Dequeue());
        }

        foreach (BaseSymbol symbol in _category.GetSymbols())
        {
            var go = Instantiate(ButtonAdminSymbolPrefab, Vector3.zero, Quaternion.identity, ContentGO);
            var ui = go.GetComponent<UIButtonAdminSymbol>();
            ui.Initialize(symbol);
            _symbols.Enqueue(go);
        }

    }

    /// <summary>
    /// Deletes the shown category from the App, writes the configuration to file so the removal
    /// persists, then returns to the admin panel.
    /// </summary>
    public void RemoveCategory()
    {
        _app.RemoveCategory(_category);
        Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
        _uiAdminManager.OpenAdminPanel();
    }

    /// <summary>
    /// Rebuilds the whole view from the stored category, showing any change to its name, image or
    /// symbols.
    /// </summary>
    public void Refresh()
    {
        OpenCategory(_category);
    }
}
