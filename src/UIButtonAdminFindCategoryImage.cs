using UnityEngine;

/// <summary>
/// Administration Category Find Image Button
/// </summary>
public class UIButtonAdminFindCategoryImage : MonoBehaviour
{
    private UIPanelAdminCreateCategory _uiPanelAdminCreateCategory;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        // Image picking goes to the create-category panel resolved here in Start.
        _uiPanelAdminCreateCategory = Injector.Resolve<UIPanelAdminCreateCategory>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiPanelAdminCreateCategory.PickImage();
    }
}
