using UnityEngine;

/// <summary>
/// Represents Open Login Button
/// </summary>
public class UIButtonAdminOpenLogin : MonoBehaviour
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
        // Login panel opens through the auth manager, which tracks the state.
        _uiAuthManager.OpenAuthLoginPanel();
    }

    /// <summary>
    /// Handles OnClick reset pwd req event.
    /// </summary>
    public void OpenResetPwdReq()
    {
        // From reset screens, Back returns to the login panel.
        _uiAuthManager.OpenAuthResetPwdReqPanel();
    }

    /// <summary>
    /// Handles OnClick reset pwd event.
    /// </summary>
    public void OpenResetPwd()
    {
        _uiAuthManager.OpenAuthResetPwdPanel();
    }
}
