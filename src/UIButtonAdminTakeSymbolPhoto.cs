using UnityEngine;

/// <summary>
/// Administration Symbol Take Photo Button
/// </summary>
public class UIButtonAdminTakeSymbolPhoto : MonoBehaviour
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
        // Photo capture goes to the create-symbol panel resolved in Start.
        _uiPanelAdminCreateSymbol.TakePhoto();
    }
}
