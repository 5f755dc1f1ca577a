using UnityEngine;

/// <summary>
/// Represents Login Button
/// </summary>
public class UIButtonAdminLogin : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The spinner base class shows progress while login runs.
        Injector.Resolve<UIPanelAdminLogin>().Login();
    }
}
