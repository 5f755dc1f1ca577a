/*
 * Shows one authentication panel at a time and remembers which one is open, so Back can return to
 * the right parent. Each Open method hides every panel through CloseAllPanels, refreshes the
 * matching panel controller where there is one, activates that panel's GameObject and records its
 * AUTH_STATE. Awake binds this instance into Injector so buttons can resolve it. Start resolves
 * the panel controllers and then opens the default panel, so the Open methods that use a
 * controller depend on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Authentication UI Manager.
/// </summary>
public class UIAuthManager : MonoBehaviour
{
    public GameObject DefaultPanel;
    public GameObject LanguagesPanel;
    public GameObject RegisterPanel;
    public GameObject UnregisterPanel;
    public GameObject LoginPanel;
    public GameObject SyncPanel;
    public GameObject ResetPwdReqPanel;
    public GameObject ResetPwdPanel;

    /// <summary>
    /// Tracks the panel that is currently open; only the Open methods write it and only Back reads
    /// it.
    /// </summary>
    private AUTH_STATE _state;

    private UIManager _uiManager;
    private UIPanelAdminLanguages _uiPanelAdminLanguages;
    private UIPanelAdminRegister _uiPanelAdminRegister;
    private UIPanelAdminUnregister _uiPanelAdminUnregister;
    private UIPanelAdminLogin _uiPanelAdminLogin;
    private UIPanelAdminSync _uiPanelAdminSync;
    private UIPanelAdminResetPwd _uiPanelAdminResetPwd;
    private UIPanelAdminResetPwdRequestCode _uiPanelAdminResetPwdRequestCode;

    /// <summary>
    /// Called on instance awake.
    /// </summary>
    private void Awake()
    {
        // Bound in Awake rather than Start so components that resolve UIAuthManager in their own
        // Start can find it.
        Injector.Bind<UIAuthManager>(this);
    }

    /// <summary>
    /// Called on instance start.
    /// </summary>
    void Start()
    {
        _uiManager = Injector.Resolve<UIManager>();
        _uiPanelAdminLanguages = Injector.Resolve<UIPanelAdminLanguages>();
        _uiPanelAdminRegister = Injector.Resolve<UIPanelAdminRegister>();
        _uiPanelAdminUnregister = Injector.Resolve<UIPanelAdminUnregister>();
        _uiPanelAdminLogin = Injector.Resolve<UIPanelAdminLogin>();
        _uiPanelAdminSync = Injector.Resolve<UIPanelAdminSync>();
        _uiPanelAdminResetPwd = Injector.Resolve<UIPanelAdminResetPwd>();
        _uiPanelAdminResetPwdRequestCode = Injector.Resolve<UIPanelAdminResetPwdRequestCode>();

        // Leaves the manager in DEFAULT with only the default panel visible.
        OpenAuthPanel();
    }

    /// <summary>
    /// Handles back button.
    /// </summary>
    public void Back()
    {
        // The two password-reset states go back to login, DEFAULT closes the whole auth UI through
        // UIManager, and every other listed state goes back to the default panel, so stepping back
        // from reset goes to login and then to the default panel.
        switch (_state)
        {
            case AUTH_STATE.DEFAULT:
                _uiManager.CloseAuth();
                break;
            case AUTH_STATE.LANGUAGES:
                OpenAuthPanel();
                break;
            case AUTH_STATE.REGISTER:
                OpenAuthPanel();
                break;
            case AUTH_STATE.LOGIN:
                OpenAuthPanel();
                break;
            case AUTH_STATE.SYNC:
                OpenAuthPanel();
                break;
            case AUTH_STATE.RESET_PWD_REQ:
                OpenAuthLoginPanel();
                break;
            case AUTH_STATE.RESET_PWD:
                OpenAuthLoginPanel();
                break;

            case AUTH_STATE.UNREGISTER:
                OpenAuthPanel();
                break;
        }
    }

    /// <summary>
    /// Opens the auth default
    /// </summary>
    public void OpenAuthPanel()
    {
        CloseAllPanels();
        DefaultPanel.SetActive(true);
        _state = AUTH_STATE.DEFAULT;
    }

    /// <summary>
    /// Opens the auth languages panel
    /// </summary>
    public void OpenAuthLanguagesPanel()
    {
        CloseAllPanels();
        _uiPanelAdminLanguages.Refresh();
        LanguagesPanel.SetActive(true);
        _state = AUTH_STATE.LANGUAGES;
    }

    /// <summary>
    /// Opens the auth register panel
    /// </summary>
    public void OpenAuthRegisterPanel()
    {
        CloseAllPanels();
        _uiPanelAdminRegister.RefreshContent();
        RegisterPanel.SetActive(true);
        _state = AUTH_STATE.REGISTER;
    }

    /// <summary>
    /// Opens the auth login panel
    /// </summary>
    public void OpenAuthLoginPanel()
    {
        CloseAllPanels();
        _uiPanelAdminLogin.RefreshContent();
        LoginPanel.SetActive(true);
        _state = AUTH_STATE.LOGIN;
    }

    /// <summary>
    /// Opens the auth sync panel
    /// </summary>
    public void OpenAuthSyncPanel()
    {
        CloseAllPanels();
        // Unlike the other panels, sync is shown without any refresh call on a controller.
        SyncPanel.SetActive(true);
        _state = AUTH_STATE.SYNC;
    }

    /// <summary>
    /// Opens the auth reset pwd req panel
    /// </summary>
    public void OpenAuthResetPwdReqPanel()
    {
        CloseAllPanels();
        _uiPanelAdminResetPwdRequestCode.RefreshContent();
        ResetPwdReqPanel.SetActive(true);
        _state = AUTH_STATE.RESET_PWD_REQ;
    }

    /// <summary>
    /// Opens the auth reset pwd panel
    /// </summary>
    public void OpenAuthResetPwdPanel()
    {
        CloseAllPanels();
        _uiPanelAdminResetPwd.RefreshContent();
        ResetPwdPanel.SetActive(true);
        _state = AUTH_STATE.RESET_PWD;
    }

    /// <summary>
    /// Opens the auth unregister panel
    /// </summary>
    public void OpenAuthUnregisterPanel()
    {
        CloseAllPanels();
        _uiPanelAdminUnregister.RefreshContent();
        UnregisterPanel.SetActive(true);
        _state = AUTH_STATE.UNREGISTER;
    }

    /// <summary>
    /// Hides all eight panel objects; each public panel field must be assigned, since every one is
    /// dereferenced here on each panel switch.
    /// </summary>
    private void CloseAllPanels()
    {
        DefaultPanel.SetActive(false);
        LanguagesPanel.SetActive(false);
        RegisterPanel.SetActive(false);
        UnregisterPanel.SetActive(false);
        LoginPanel.SetActive(false);
        ResetPwdReqPanel.SetActive(false);
        ResetPwdPanel.SetActive(false);
        SyncPanel.SetActive(false);
    }
}
