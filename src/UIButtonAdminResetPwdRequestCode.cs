using UnityEngine;

/// <summary>
/// Represents AdminResetPwdRequestCode button
/// </summary>
public class UIButtonAdminResetPwdRequestCode : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void SendCode()
    {
        // Both actions go to the same request-code panel.
        Injector.Resolve<UIPanelAdminResetPwdRequestCode>().SendCode();
    }

    /// <summary>
    /// Handles Verify Code event.
    /// </summary>
    public void VerifyCode()
    {
        Injector.Resolve<UIPanelAdminResetPwdRequestCode>().VerifyCode();
    }
}
