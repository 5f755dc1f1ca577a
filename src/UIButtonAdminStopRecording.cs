using UnityEngine;

/// <summary>
/// Administration Symbol Stop Recording Button
/// </summary>
public class UIButtonAdminStopRecording : MonoBehaviour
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
        // Stopping is delegated to the create-symbol panel resolved in Start.
        _uiPanelAdminCreateSymbol.StopRecording();
    }
}
