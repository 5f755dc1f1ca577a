using UnityEngine;

/// <summary>
/// Represents Unregister button
/// </summary>
public class UIButtonAdminUnregister : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The spinner base class shows progress while unregistering.
        Injector.Resolve<UIPanelAdminUnregister>().Unregister();
    }
}
