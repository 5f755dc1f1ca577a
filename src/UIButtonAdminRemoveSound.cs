using UnityEngine;

/// <summary>
/// Administration Symbol Remove Sound Button
/// </summary>
public class UIButtonAdminRemoveSound : MonoBehaviour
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
        // Sound removal is delegated to the create-symbol panel resolved in Start.
        _uiPanelAdminCreateSymbol.RemoveSound();
    }
}
