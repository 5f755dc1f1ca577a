/*
 * Password reset form that reuses the registration panel's fields and spinner. ResetPassword reads
 * the new password and its repeat from named child objects, validates them, and sends them with
 * the email and reset code kept by the UserService.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminResetPwd : UIPanelAdminRegister
{ 
    void Awake()
    {
        Injector.Bind(this);
    }

    public void ResetPassword()
    {
        ErrorText.text = "";
        var localization = Injector.Resolve<LocalizationService>();
        var password = transform.Find("PanelPassword").GetComponent<InputField>().text;
        var passwordRepeat = transform.Find("PanelRepeatPassword").GetComponent<InputField>().text;
        var errorText = transform.Find("ErrorText").GetComponent<Text>();
        // The length rule reads the inherited PasswordText field, while the match rule compares
        // the two child fields. Validation errors go to the child ErrorText, and server errors go
        // to the inherited one.
        if (PasswordText.text.Length < 8)
        {
            errorText.text = localization.Translate("chyba_kratke_heslo");
            return;
        }
        if (password != passwordRepeat)
        {
            errorText.text = localization.Translate("chyba_nepotvrdene_heslo");
            return;
        }
        var userService = Injector.Resolve<UserService>();
        string email = userService.email;
        string code = userService.resetPwdCodeValid;
        Debug.Log("Resetujem heslo pre email " + email);
        // On success the login panel opens; on failure the server message is shown.
        Injector.Resolve<ServerApiService>().ResetPwd(email, code, password, OnRegister, OnError);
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
}
