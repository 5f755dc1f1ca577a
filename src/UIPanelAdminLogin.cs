/*
 * Login form. Start prefills the fields from a saved credentials file, and Login checks the email
 * format and password length before calling the server. The OnLogin and OnError callbacks stop the
 * spinner, re-enable the open-login button and set the admin state. A successful login also
 * rewrites the credentials file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminLogin : MonoBehaviour, IRefreshable
{
    public InputField EmailText;
    public InputField PasswordText;
    public Text ErrorText;
    public UIButtonAdminSpin UIButtonAdminLogin;
    public Button UIButtonAdminOpenLogin;
    public GameObject AuthManager;

    string[] credentials = new string[] { };

    void Awake()
    {
        Injector.Bind(this);
    }

    void Start()
    {
        // The file holds the base64 of the email and password joined by a newline, in the same
        // form OnLogin writes it.
        var path = Path.Combine(Application.persistentDataPath, "cred.dat");
        if (File.Exists(path))
        {
            var base64 = File.ReadAllText(path);
            credentials = Encoder.Base64Decode(base64).Split(Environment.NewLine);

            if (credentials.Length > 0)
            {
                EmailText.text = credentials[0];
                PasswordText.text = credentials[1];
            }
        }

    }

    public void Login()
    {
        var localization = Injector.Resolve<LocalizationService>();
        ErrorText.text = "";
        try
        {
            // The MailAddress constructor throws on a malformed address; that exception is the
            // format check, and the object itself is discarded.
            var email = new System.Net.Mail.MailAddress(EmailText.text);
        }
        catch (Exception)
        {
            ErrorText.text = localization.Translate("chyba_nespravny_email");
            return;
        }
        if (PasswordText.text.Length < 8)
        {
            ErrorText.text = localization.Translate("chyba_kratke_heslo");
            return;
        }
        // Sends the device id and platform name along with the credentials; the result arrives
        // later through OnLogin or OnError.
        Injector.Resolve<ServerApiService>().Login(EmailText.text, PasswordText.text, SystemInfo.deviceUniqueIdentifier, Application.platform.ToString(), OnLogin, OnError);
        // The open-login button is optional, and it stays disabled until one of the callbacks
        // runs.
        if (UIButtonAdminOpenLogin != null)
        {
            UIButtonAdminOpenLogin.interactable = false;
        }
        UIButtonAdminLogin.StartSpinning();
    }


    private void OnLogin()
    {
        if (UIButtonAdminOpenLogin != null)
        {
            UIButtonAdminOpenLogin.interactable = true;
        }
        UIButtonAdminLogin.StopSpinning();
        Injector.Resolve<UIAuthManager>().OpenAuthPanel();
        UIState.SetAdmin(true, EmailText.text.Trim(), PasswordText.text);
        // Stored in the format Start reads back, with the email on the first line and the password
        // on the second.
        var base64 = Encoder.Base64Encode(EmailText.text + Environment.NewLine + PasswordText.text);

        
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "cred.dat"), base64);

        AuthManager.GetComponent<UIAuthManager>().Back();
    }

    private void OnError(String error)
    {
        if (UIButtonAdminOpenLogin != null)
        {
            UIButtonAdminOpenLogin.interactable = true;
        }
        UIButtonAdminLogin.StopSpinning();
        ErrorText.text = error;
        // A failed login clears any admin state.
        UIState.SetAdmin(false, null, null);
    }

    public bool RefreshContent()
    {
        Debug.Log("Refresh");
        ErrorText.text = "";
        return true;
    }

    public void SetNeedRefresh()
    {
    }
}
