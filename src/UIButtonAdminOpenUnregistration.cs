using UnityEngine;

/// <summary>
/// Represents Open Unregistration Button
/// </summary>
public class UIButtonAdminOpenUnregistration : MonoBehaviour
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
        // The auth manager refreshes the unregister panel before showing it.
        _uiAuthManager.OpenAuthUnregisterPanel();
    }
}
