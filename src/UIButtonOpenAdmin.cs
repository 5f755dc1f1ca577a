using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents a button to open the admin panel
/// </summary>
public class UIButtonOpenAdmin : MonoBehaviour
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
        _uiManager.OpenAdmin();
    }
}
