/*
 * Posts to the "register" route. A successful reply logs the new user straight in with the
 * request's email and the returned token, then raises OnComplete. Failures raise a translated
 * message: an existing user gets its own message, and everything else gets the generic one.
 */
using UnityEngine;

public class RegisterHandler : ServerApiHandler<RegisterRequestDTO, RegisterResponseDTO>
{
    UserService _userService;
    string _email;

    public override void Send(RegisterRequestDTO dto)
    {
        // Send must run before OnResponse, since a successful response relies on the service and
        // email stored here.
        _userService = Injector.Resolve<UserService>();
        _email = dto.email;
        Post("register", dto);
    }

    public override void OnResponse(RegisterResponseDTO dto)
    {
        if (dto.status == 1)
        {
            _userService.LoginUser(_email, dto.token);

            if (OnComplete != null)
            {
                OnComplete();
            }
        }
        else
        {
            // An existing user gets its own message; any other failure the generic one.
            if (dto.message == "USER_ALREADY_EXISTS")
            {
                OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("chyba_pouzivatel_existuje"));
            }
            else
            {
                OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("Pri operácii nastala chyba!"));
            }
        }
    }
}
