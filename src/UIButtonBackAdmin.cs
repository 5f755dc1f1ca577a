using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents the Back button in Admin
/// </summary>
public class UIButtonBackAdmin : MonoBehaviour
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
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The admin manager decides where Back leads.
        _uiAdminManager.Back();
    }
}
