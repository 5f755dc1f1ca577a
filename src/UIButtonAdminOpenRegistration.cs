using UnityEngine;

/// <summary>
/// Represents Open Registration Button
/// </summary>
public class UIButtonAdminOpenRegistration : MonoBehaviour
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
        // The auth manager refreshes the register panel before showing it.
        _uiAuthManager.OpenAuthRegisterPanel();
    }
}
