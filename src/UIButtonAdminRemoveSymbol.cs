using UnityEngine;

/// <summary>
/// Administration Symbol Remove Symbol Button
/// </summary>
public class UIButtonAdminRemoveSymbol : MonoBehaviour
{
    private UIPanelAdminEditSymbol _uiPanelAdminEditSymbol;

    /// <summary>
    /// Initializes the button
    /// </summary>
    public void Initialize()
    {
        // Initialize must be called before OnClick, or the panel reference is null.
        _uiPanelAdminEditSymbol = Injector.Resolve<UIPanelAdminEditSymbol>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiPanelAdminEditSymbol.RemoveSymbol();
    }
}
