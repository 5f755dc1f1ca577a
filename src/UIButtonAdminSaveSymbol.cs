using UnityEngine;

/// <summary>
/// Administration Symbol Save Button
/// </summary>
public class UIButtonAdminSaveSymbol : MonoBehaviour
{
    private UIPanelAdminCreateSymbol _uiPanelAdminCreateSymbol;

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        _uiPanelAdminCreateSymbol = Injector.Resolve<UIPanelAdminCreateSymbol>();
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // Saving is delegated to the create-symbol panel resolved in Start.
        _uiPanelAdminCreateSymbol.SaveSymbol();
    }
}
