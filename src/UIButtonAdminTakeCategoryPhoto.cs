using UnityEngine;

/// <summary>
/// Administration Category Take Photo Button
/// </summary>
public class UIButtonAdminTakeCategoryPhoto : MonoBehaviour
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
        // Photo capture goes to the create-category panel resolved in Start.
        _uiPanelAdminCreateCategory.TakePhoto();
    }
}
