using UnityEngine;

/// <summary>
/// Represents Logout button
/// </summary>
public class UIButtonAdminLogout : MonoBehaviour
{
    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // Resolved on each click, not cached.
        Injector.Resolve<UserService>().LogoutUser();
    }
}
