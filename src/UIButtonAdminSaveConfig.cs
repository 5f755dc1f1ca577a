using UnityEngine;

/// <summary>
/// Represents Save Config Button
/// </summary>
public class UIButtonAdminSaveConfig : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The spinner base class shows progress while the sync panel saves.
        Injector.Resolve<UIPanelAdminSync>().Save();
    }
}
