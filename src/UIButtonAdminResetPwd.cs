using UnityEngine;

/// <summary>
/// Represents AdminResetPwd button
/// </summary>
public class UIButtonAdminResetPwd : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The spinner base class shows progress while the reset runs.
        Injector.Resolve<UIPanelAdminResetPwd>().ResetPassword();
    }
}
