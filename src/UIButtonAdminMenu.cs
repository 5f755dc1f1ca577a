using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents Admin Menu button
/// </summary>
public class UIButtonAdminMenu : MonoBehaviour
{
    private UIAdminManager _uiAdminManager;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
    }

    /// <summary>
    /// Called on each frame update.
    /// </summary>
    private void Update()
    {

    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void ClickMySequences()
    {
        // Sequences are reached by going back one step in the admin manager.
        _uiAdminManager.Back();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void ClickCategories()
    {
        // Resolved on each click instead of cached in Start.
        Injector.Resolve<UIState>().ShowPanelCategories();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void ClickCards()
    {
        // Resolved on each click instead of cached in Start.
        Injector.Resolve<UIState>().ShowPanelManageCardMenu();
    }
}
