using UnityEngine;

/// <summary>
/// Administration Symbol Record Sound Button
/// </summary>
public class UIButtonAdminRecordSound : MonoBehaviour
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
        // Recording is delegated to the create-symbol panel resolved in Start.
        _uiPanelAdminCreateSymbol.RecordSound();
    }
}
