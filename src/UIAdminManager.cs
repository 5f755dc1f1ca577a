/*
 * Runs the admin screen as a small state machine over seven panel GameObjects. Every Open… method
 * hides all panels, shows exactly one, records the matching ADMIN_STATE, and then tells that
 * panel's controller to reset, refresh or load the given item. Back moves one step up the
 * hierarchy stored in that state; from the default panel it hands control to UIManager to close
 * the admin screen. The manager binds itself in Awake and resolves its collaborators in Start, so
 * bindings made during Awake exist before any lookup.
 */
using Model.Symbol;
using UnityEngine;

public class UIAdminManager : MonoBehaviour
{
    public GameObject DefaultPanel;
    public GameObject CreateSymbolPanel;
    public GameObject CreateCategoryPanel;
    public GameObject CategoriesPanel;
    public GameObject CategoryPanel;
    public GameObject EditCategoryPanel;
    public GameObject EditSymbolPanel;
    
    /// <summary>
    /// Records which panel is showing; Back reads it to choose the parent panel.
    /// </summary>
    private ADMIN_STATE _state;
    private UIManager _uiManager;
    private UIPanelAdminCreateSymbol _uiPanelAdminCreateSymbol;
    private UIPanelAdminCreateCategory _uiPanelAdminCreateCategory;
    private UIPanelAdminCategories _uiPanelAdminCategories;
    private UIPanelAdminCategory _uiPanelAdminCategory;
    private UIPanelAdminEditCategory _uiPanelAdminEditCategory;
    private UIPanelAdminEditSymbol _uiPanelAdminEditSymbol;
    
    void Awake()
    {
        // Bound in Awake so components resolving it in their Start can find it.
        Injector.Bind<UIAdminManager>(this);
    }

    void Start()
    {
        // Resolved in Start, after Awake has run on scene objects, so that bindings made in Awake
        // are available here.
        _uiManager = Injector.Resolve<UIManager>();
        _uiPanelAdminCreateSymbol = Injector.Resolve<UIPanelAdminCreateSymbol>();
        _uiPanelAdminCreateCategory = Injector.Resolve<UIPanelAdminCreateCategory>();
        _uiPanelAdminCategories = Injector.Resolve<UIPanelAdminCategories>();
        _uiPanelAdminCategory = Injector.Resolve<UIPanelAdminCategory>();
        _uiPanelAdminEditCategory = Injector.Resolve<UIPanelAdminEditCategory>();
        _uiPanelAdminEditSymbol = Injector.Resolve<UIPanelAdminEditSymbol>();
        
        // Opening the default panel also hides any panel left active in the scene.
        OpenAdminPanel();
    }

    public void Back()
    {
        // The create screens and the categories list return to the default panel, and a single
        // category returns to the list. Both edit screens return to the category panel, which is
        // then refreshed rather than reloaded. An unknown state does nothing.
        switch (_state)
        {
            case ADMIN_STATE.DEFAULT:
                _uiManager.CloseAdmin();
                break;
            case ADMIN_STATE.CREATE_SYMBOL:
                OpenAdminPanel();
                break;
            case ADMIN_STATE.CREATE_CATEGORY:
                OpenAdminPanel();
                break;
            case ADMIN_STATE.CATEGORIES:
                OpenAdminPanel();
                break;
            case ADMIN_STATE.CATEGORY:
                OpenAdminCategoriesPanel();
                break;
            case ADMIN_STATE.EDIT_CATEGORY:
                OpenAdminCategoryPanel();
                break;
            case ADMIN_STATE.EDIT_SYMBOL:
                OpenAdminCategoryPanel();
                break;
        }
    }
    
    public void OpenAdminPanel()
    {
        CloseAllPanels();
        DefaultPanel.SetActive(true);
        _state = ADMIN_STATE.DEFAULT;
    }
    
    public void OpenAdminCreateSymbolPanel()
    {
        CloseAllPanels();
        CreateSymbolPanel.SetActive(true);
        _state = ADMIN_STATE.CREATE_SYMBOL;
        _uiPanelAdminCreateSymbol.Reset();
    }
    
    public void OpenAdminCreateCategoryPanel()
    {
        CloseAllPanels();
        CreateCategoryPanel.SetActive(true);
        _state = ADMIN_STATE.CREATE_CATEGORY;
        _uiPanelAdminCreateCategory.Reset();
    }
    
    public void OpenAdminCategoriesPanel()
    {
        CloseAllPanels();
        CategoriesPanel.SetActive(true);
        _state = ADMIN_STATE.CATEGORIES;
        _uiPanelAdminCategories.Refresh();
    }
    
    /// <summary>
    /// With no category the panel is only refreshed, which is how Back returns to it from the edit
    /// screens. A non-null category is opened afresh.
    /// </summary>
    public void OpenAdminCategoryPanel(Category category = null)
    {
        CloseAllPanels();
        CategoryPanel.SetActive(true);
        _state = ADMIN_STATE.CATEGORY;
        if (category == null)
        {
            _uiPanelAdminCategory.Refresh();
        }
        else
        {
            _uiPanelAdminCategory.OpenCategory(category);
        }
    }

    public void OpenAdminEditCategoryPanel(Category category)
    {
        CloseAllPanels();
        EditCategoryPanel.SetActive(true);
        _state = ADMIN_STATE.EDIT_CATEGORY;
        _uiPanelAdminEditCategory.OpenCategory(category);
    }

    public void OpenAdminEditSymbolPanel(BaseSymbol symbol)
    {
        CloseAllPanels();
        EditSymbolPanel.SetActive(true);
        _state = ADMIN_STATE.EDIT_SYMBOL;
        _uiPanelAdminEditSymbol.OpenSymbol(symbol);
    }
    
    /// <summary>
    /// Hides every panel so each Open method leaves exactly one visible; a new panel needs a line
    /// here as well.
    /// </summary>
    private void CloseAllPanels()
    {
        DefaultPanel.SetActive(false);
        CreateSymbolPanel.SetActive(false);
        CreateCategoryPanel.SetActive(false);
        CategoriesPanel.SetActive(false);
        CategoryPanel.SetActive(false);
        EditCategoryPanel.SetActive(false);
        EditSymbolPanel.SetActive(false);
    }
}
