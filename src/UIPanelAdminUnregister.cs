/*
 * Deletes the logged-in user's account once the typed email matches the stored one, sending email
 * and password through ServerApiService. On success it shows a confirmation popup, logs out
 * through UserService, opens the auth panel and removes the saved cred.dat file. On error it shows
 * the message. The unregister button spins from the request until either callback.
 */
using System;
using System.IO;
using System.Net.Mail;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminUnregister : MonoBehaviour, IRefreshable
{
    public InputField EmailText;
    public InputField PasswordText;

    public Text ErrorText;
    public UIButtonAdminSpin UIButtonAdminUnregister;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Unregister()
    {

        LocalizationService loc = Injector.Resolve<LocalizationService>();

        ConfigurationService configurationService = Injector.Resolve<ConfigurationService>();

        ErrorText.text = "";

        // Only this comparison trims and ignores case, so different letter case or surrounding
        // spaces still pass; the server receives the text exactly as typed.
        if (!String.Equals(UIState.GetEmail(), EmailText.text.Trim(), System.StringComparison.OrdinalIgnoreCase))
        {
            ErrorText.text = loc.Translate("chyba_nespravny_email");
            return;
        }

        ServerApiService serverApi = Injector.Resolve<ServerApiService>();
        serverApi.Unregister(EmailText.text, PasswordText.text, OnUnregister, OnError);

        UIButtonAdminUnregister.StartSpinning();
    }

    private void OnUnregister()
    {

        UIPopupDialog.Instance
            .SetTitle("Odregistrovanie")
            .SetMessage("Boli ste úspešne odregistrovaný. " +
                        "Všetky údaje o Vašom účte boli vymazané.")
            .Show();

        UserService userService = Injector.Resolve<UserService>();
        userService.LogoutUser();

        UIAuthManager uiAuthManager = Injector.Resolve<UIAuthManager>();
        uiAuthManager.OpenAuthPanel();

        string fileCred = Path.Combine(Application.persistentDataPath, "cred.dat");
        if (File.Exists(fileCred))
        {
            File.Delete(fileCred);
        }

        UIButtonAdminUnregister.StopSpinning();
    }

    private void OnError(string error)
    {
        ErrorText.text = error;
        UIButtonAdminUnregister.StopSpinning();
    }

    /// <summary>
    /// Clears the password and error on each refresh but keeps the typed email.
    /// </summary>
    public bool RefreshContent()
    {
        Debug.Log("Refresh");
        ErrorText.text = "";

        if (PasswordText != null)
        {
            PasswordText.text = "";
        }

        return true;
    }

    public void SetNeedRefresh()
    {
    }
}
