using UnityEngine;

/// <summary>
/// Administration Symbol Play Sound Button
/// </summary>
public class UIButtonAdminPlaySound : MonoBehaviour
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
        // Playback is delegated to the create-symbol panel resolved in Start.
        _uiPanelAdminCreateSymbol.PlaySound();
    }
}
