/*
 * Runs the two steps of a password reset: asking the server to send a code to an email, then
 * checking the code the user typed. SendCode and VerifyCode read the email and the code from the
 * FormInput texts under PanelEmail and PanelCode. On bad input they show a translated error and
 * stop; otherwise they call ServerApiService and start both spinners, which each callback stops
 * again. A code counts as verified only when UserService.resetPwdCodeValid is non-empty, and then
 * the reset-password panel opens.
 */
using System;
using System.Net.Mail;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminResetPwdRequestCode : UIPanelAdminLogin, IRefreshable
{
    public UIButtonAdminSpin UIButtonLoginVerify;
    public Text RequestCode;

    void Awake()
    {
        // Binds this instance in Injector during Awake, so it can be resolved by type.
        Injector.Bind(this);
    }

    public void SendCode()
    {
        LocalizationService loc = Injector.Resolve<LocalizationService>();

        // The old error is cleared before validation, so only the current attempt's message shows.
        ErrorText.text = "";

        Text userEmailPanel = transform.Find("PanelEmail").Find("FormInput").GetComponent<Text>();

        try
        {
            // Used only as a format check: MailAddress throws on empty or malformed text, and
            // every exception lands in the catch below.
            var addr = new MailAddress(userEmailPanel.text);
        }
        catch (Exception)
        {
            ErrorText.text = loc.Translate("chyba_nespravny_email");
            return;
        }

        ServerApiService serverApi = Injector.Resolve<ServerApiService>();
        serverApi.SetResetPwdCode(userEmailPanel.text, _SendCodeOnSuccess, _SendCodeOnError);
        // Both spinners run until _SendCodeOnSuccess or _SendCodeOnError stops them.
        UIButtonAdminLogin.StartSpinning();
        UIButtonLoginVerify.StartSpinning();
    }

    private void _SendCodeOnSuccess()
    {
        UIButtonAdminLogin.StopSpinning();
        UIButtonLoginVerify.StopSpinning();
    }

    private void _SendCodeOnError(string error)
    {
        UIButtonAdminLogin.StopSpinning();
        UIButtonLoginVerify.StopSpinning();
        ErrorText.text = error;
    }

    public void VerifyCode()
    {
        LocalizationService loc = Injector.Resolve<LocalizationService>();

        ErrorText.text = "";

        Text userEmailPanel = transform.Find("PanelEmail").Find("FormInput").GetComponent<Text>();

        try
        {
            var addr = new MailAddress(userEmailPanel.text);
        }
        catch (Exception)
        {
            ErrorText.text = loc.Translate("chyba_nespravny_email");
            return;
        }

        Text codePanel = transform.Find("PanelCode").Find("FormInput").GetComponent<Text>();

        // Only an empty code is rejected here; any non-empty text goes to the server.
        if (codePanel.text.Length < 1)
        {
            ErrorText.text = loc.Translate("chyba_kratky_potvrdzovaci_kod");
            return;
        }

        ServerApiService serverApi = Injector.Resolve<ServerApiService>();
        serverApi.ValidateResetPwdCode(userEmailPanel.text, codePanel.text, _VerifyCodeOnSuccess, _VerifyCodeOnError);
        UIButtonAdminLogin.StartSpinning();
        UIButtonLoginVerify.StartSpinning();
    }

    private void _VerifyCodeOnSuccess()
    {
        UIButtonAdminLogin.StopSpinning();
        UIButtonLoginVerify.StopSpinning();

        LocalizationService loc = Injector.Resolve<LocalizationService>();

        UserService us = Injector.Resolve<UserService>();
        String code = us.resetPwdCodeValid;

        Debug.Log("server code:" + (string.IsNullOrEmpty(code) ? "none" : "received"));

        // A successful request is not enough: validity is read from UserService afterwards, and
        // null or empty counts as a wrong code.
        if (code != null && code.Length > 0)
        {
            Debug.Log("codes matches");
            UIAuthManager am = Injector.Resolve<UIAuthManager>();
            am.OpenAuthResetPwdPanel();
            return;
        }

        Debug.Log("code does not match");
        ErrorText.text = loc.Translate("chyba_nespravny_potvrdzovaci_kod");
    }

    private void _VerifyCodeOnError(string error)
    {
        UIButtonAdminLogin.StopSpinning();
        UIButtonLoginVerify.StopSpinning();
        ErrorText.text = error;
    }

    /// <summary>
    /// Blanks the error, password and code texts each time; with no dirty flag it always clears and
    /// returns true.
    /// </summary>
    public bool RefreshContent()
    {
        Debug.Log("Refresh");
        ErrorText.text = "";

        if (PasswordText != null)
        {
            PasswordText.text = "";
        }

        if (RequestCode != null)
        {
            RequestCode.text = "";
        }

        return true;
    }

    public void SetNeedRefresh()
    {
    }
}
