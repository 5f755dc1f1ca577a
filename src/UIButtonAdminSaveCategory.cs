using UnityEngine;

/// <summary>
/// Administration Category Save Button
/// </summary>
public class UIButtonAdminSaveCategory : MonoBehaviour
{
    private UIPanelAdminCreateCategory _uiPanelAdminCreateCategory;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        _uiPanelAdminCreateCategory = Injector.Resolve<UIPanelAdminCreateCategory>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // Saving is delegated to the create-category panel resolved in Start.
        _uiPanelAdminCreateCategory.SaveCategory();
    }
}
