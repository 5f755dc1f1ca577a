using UnityEngine;

/// <summary>
/// Represents Open Sync Button
/// </summary>
public class UIButtonAdminOpenSync : MonoBehaviour
{
    private UIAuthManager _uiAuthManager;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    public void Start()
    {
        _uiAuthManager = Injector.Resolve<UIAuthManager>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // From sync, Back returns to the default auth panel.
        _uiAuthManager.OpenAuthSyncPanel();
    }
}
