using UnityEngine;

/// <summary>
/// Represents Load Config Button
/// </summary>
public class UIButtonAdminLoadConfig : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The spinner base class supplies the busy state while the sync panel loads.
        Injector.Resolve<UIPanelAdminSync>().Load();
    }
}
