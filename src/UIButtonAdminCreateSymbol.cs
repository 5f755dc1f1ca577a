using UnityEngine;

/// <summary>
/// Administration Symbol Button
/// </summary>
public class UIButtonAdminCreateSymbol : MonoBehaviour
{
    private UIAdminManager _uiAdminManager;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    public void Start()
    {
        // Resolved in Start, so a click before Start would hit a null manager.
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiAdminManager.OpenAdminCreateSymbolPanel();
    }
}
