using UnityEngine;

/// <summary>
/// Administration Category Remove Category Button
/// </summary>
public class UIButtonAdminRemoveCategory : MonoBehaviour
{
    private UIPanelAdminCategory _uiPanelAdminCategory;

    /// <summary>
    /// Initializes the button
    /// </summary>
    public void Initialize()
    {
        // Initialize must be called before OnClick, or the panel reference is null.
        _uiPanelAdminCategory = Injector.Resolve<UIPanelAdminCategory>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiPanelAdminCategory.RemoveCategory();
    }
}
