using UnityEngine;

/// <summary>
/// Administration Symbol Find Image Button
/// </summary>
public class UIButtonAdminFindSymbolImage : MonoBehaviour
{
    private UIPanelAdminCreateSymbol _uiPanelAdminCreateSymbol;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        // Image picking goes to the create-symbol panel resolved here in Start.
        _uiPanelAdminCreateSymbol = Injector.Resolve<UIPanelAdminCreateSymbol>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiPanelAdminCreateSymbol.PickImage();
    }
}
