using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents a button to open the authentication panel
/// </summary>
public class UIButtonOpenAuth : MonoBehaviour
{
    private UIManager _uiManager;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        _uiManager = Injector.Resolve<UIManager>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // Resolved in Start; a click before Start finds a null manager.
        _uiManager.OpenAuth();
    }
}
