/*
 * Registration form. Register checks the email format, a password of at least eight characters and
 * a matching confirmation, then sends the credentials, device data and current user configuration
 * to the server. Success opens the login panel, and errors show the server message. RefreshContent
 * clears the error and the password fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminRegister : MonoBehaviour, IRefreshable
{
    public Text EmailText;
    public InputField PasswordText;
    public InputField ConfirmedPasswordText;
    public Text ErrorText;
    public UIButtonAdminSpin UIButtonAdminRegister;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Register()
    {
        var localization = Injector.Resolve<LocalizationService>();
        var configurationService = Injector.Resolve<ConfigurationService>();
        ErrorText.text = "";
        try
        {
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
        if (PasswordText.text != ConfirmedPasswordText.text)
        {
            ErrorText.text = localization.Translate("chyba_nepotvrdene_heslo");
            return;
        }
        // The request runs asynchronously; the spinner keeps turning until OnRegister or OnError
        // stops it.
        Injector.Resolve<ServerApiService>().Register(EmailText.text, PasswordText.text, SystemInfo.deviceUniqueIdentifier, Application.platform.ToString(), configurationService.GetUserConfiguration(), OnRegister, OnError);
        UIButtonAdminRegister.StartSpinning();
    }

    private void OnRegister()
    {
        UIButtonAdminRegister.StopSpinning();
        Injector.Resolve<UIAuthManager>().OpenAuthLoginPanel();
    }

    private void OnError(String error)
    {
        UIButtonAdminRegister.StopSpinning();
        ErrorText.text = error;
    }

    public bool RefreshContent()
    {
        Debug.Log("Refresh");
        ErrorText.text = "";
        // The password fields may be unassigned, so each one is checked before it is cleared.
        if (PasswordText != null)
        {
            PasswordText.text = "";
        }
        if (ConfirmedPasswordText != null)
        {
            ConfirmedPasswordText.text = "";
        }
        return true;
    }

    public void SetNeedRefresh()
    {
    }
}
