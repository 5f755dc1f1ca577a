using UnityEngine;

/// <summary>
/// Represents Admin Languages button
/// </summary>
public class UIButtonAdminLanguages : MonoBehaviour
{
    private UIAuthManager _uiAuthManager;

    /// <summary>
    /// Called on instance start
    /// </summary>
    public void Start()
    {
        // Resolved in Start; OnClick needs it to open the languages panel.
        _uiAuthManager = Injector.Resolve<UIAuthManager>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiAuthManager.OpenAuthLanguagesPanel();
    }
}
