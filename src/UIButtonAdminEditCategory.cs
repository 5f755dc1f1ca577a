using UnityEngine;

/// <summary>
/// Administration Category Edit Button
/// </summary>
public class UIButtonAdminEditCategory : MonoBehaviour
{
    private UIAdminManager _uiAdminManager;
    private Category _category;

    /// <summary>
    /// Initializes the button with the category.
    /// </summary>
    /// <param name="category"></param>
    public void Initialize(Category category)
    {
        // Initialize must run before OnClick, or the manager and category are null.
        _category = category;

        _uiAdminManager = Injector.Resolve<UIAdminManager>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiAdminManager.OpenAdminEditCategoryPanel(_category);
    }
}
