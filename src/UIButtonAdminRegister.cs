using UnityEngine;

/// <summary>
/// Represents Register button
/// </summary>
public class UIButtonAdminRegister : UIButtonAdminSpin
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The spinner base class marks the button busy during registration.
        Injector.Resolve<UIPanelAdminRegister>().Register();
    }
}
