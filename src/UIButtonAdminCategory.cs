using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Administration Category Button
/// </summary>
public class UIButtonAdminCategory : MonoBehaviour
{
    public Transform ImageContainer;
    public Text Text;

    private DrawingService _drawingService;
    private UIAdminManager _uiAdminManager;
    private Category _category;

    /// <summary>
    /// initializes the button with the drawing
    /// </summary>
    public void Initialize(Category category)
    {
        _drawingService = Injector.Resolve<DrawingService>();
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
        _category = category;

        // A fixed invariant culture keeps upper-casing independent of the device locale.
        Text.text = category.Name.ToUpper(new System.Globalization.CultureInfo("en-US", false));

        // Requires the category to be set first; drawing fills ImageContainer.
        _drawingService.Draw(_category, ImageContainer);
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiAdminManager.OpenAdminCategoryPanel(_category);
    }
}
