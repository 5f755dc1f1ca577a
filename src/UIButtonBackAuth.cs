using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents the Back button in Auth
/// </summary>
public class UIButtonBackAuth : MonoBehaviour
{
    private UIAuthManager _uiAuthManager;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        _uiAuthManager = Injector.Resolve<UIAuthManager>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The auth manager's state decides the back target.
        _uiAuthManager.Back();
    }
}
