/*
 * Wraps each server call in the same pattern: create a new handler, attach the caller's success
 * and error callbacks, and send one request DTO. Results reach the caller only through those
 * callbacks. Account calls take their credentials as arguments. The two config calls pull the
 * session token from UserService, and SaveConfig also pulls the current user configuration from
 * ConfigurationService.
 */
using System;
using UnityEngine;

public class ServerApiService
{
    public void Register(string email, string password, string deviceId, string platform, string config, System.Action completeCallback, System.Action<string> errorCallback)
    {
        // A new handler per call means the callbacks of separate requests are never shared.
        RegisterHandler h = new RegisterHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new RegisterRequestDTO
        {
            email = email, password = password, deviceId = deviceId, platform = platform, config = config
        });
    }
    public void Unregister(string email, string password, Action completeCallback, Action<string> errorCallback)
    {
        var h = new UnregisterHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new UnregisterRequestDTO
        {
            email = email,
            password = password,
        });
    }
    public void Login(string email, string password, string deviceId, string platform, System.Action completeCallback, System.Action<string> errorCallback)
    {
        LoginHandler h = new LoginHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new LoginRequestDTO
        {
            email = email, password = password, deviceId = deviceId, platform = platform
        });
    }
    public void LoadConfig(System.Action completeCallback, System.Action<string> errorCallback)
    {
        var uService = Injector.Resolve<UserService>();

        LoadConfigHandler h = new LoadConfigHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new LoadConfigRequestDTO
        {
            token = uService.GetToken(),
        });
    }
    public void SaveConfig(System.Action completeCallback, System.Action<string> errorCallback)
    {
        var cService = Injector.Resolve<ConfigurationService>();
        var uService = Injector.Resolve<UserService>();

        SaveConfigHandler h = new SaveConfigHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new SaveConfigRequestDTO
        {
            config = cService.GetUserConfiguration(),
            token = uService.GetToken(),
        });
    }

    /// <summary>
    /// The password reset is split over three requests: this one takes only the email,
    /// ValidateResetPwdCode adds the code, and ResetPwd adds the new password.
    /// </summary>
    public void SetResetPwdCode(string email, Action completeCallback, Action<string> errorCallback)
    {
        var h = new SetResetPwdCodeHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new SetResetPwdCodeRequestDTO
        {
            email = email
        });
    }

    public void ValidateResetPwdCode(string email, string code, Action completeCallback, Action<string> errorCallback)
    {
        ValidateResetPwdCodeHandler h = new ValidateResetPwdCodeHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new ValidateResetPwdCodeRequestDTO
        {
            email = email,
            code = code
        });
    }

    public void ResetPwd(string email, string code, string password, System.Action completeCallback, System.Action<string> errorCallback)
    {
        var h = new ResetPwdHandler();
        h.OnComplete += completeCallback;
        h.OnError += errorCallback;
        h.Send(new ResetPwdRequestDTO
        {
            email = email,
            code = code,
            password = password
        });
    }
}
