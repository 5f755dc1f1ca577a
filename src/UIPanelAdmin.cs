/*
 * Admin panel that holds the login, registration, sync and logout buttons. It registers with the
 * Injector in Awake, resolves the UserService in Start, and calls Refresh there and on every
 * frame.
 */
using UnityEngine;

public class UIPanelAdmin : MonoBehaviour
{
    public UIButtonAdminOpenRegistration UIButtonAdminOpenRegistration;
    public UIButtonAdminOpenLogin UIButtonAdminOpenLogin;
    public UIButtonAdminOpenSync UIButtonAdminOpenSync;
    public UIButtonAdminLogout UIButtonAdminLogout;

    private UserService _userService;

    void Awake()
    {
        Injector.Bind(this);
    }
    void Start()
    {
        _userService = Injector.Resolve<UserService>();
        Refresh();
    }

    private void Update() =>
        Refresh();

    private void Refresh()
    {
    }
}
