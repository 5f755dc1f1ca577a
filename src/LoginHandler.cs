/*
 * Posts to the "login" route and keeps the request's email, so a successful reply can record the
 * login with that email and the returned token. Any other status raises the translated wrong-login
 * error.
 */
using UnityEngine;

public class LoginHandler : ServerApiHandler<LoginRequestDTO, LoginResponseDTO>
{
    private UserService _userService;
    private string _email;

    public override void Send(LoginRequestDTO dto)
    {
        _userService = Injector.Resolve<UserService>();
        _email = dto.email;
        Post("login", dto);
    }
    
    public override void OnResponse(LoginResponseDTO dto)
    {
        if (dto.status == 1)
        {
            _userService.LoginUser(_email, dto.token);
            OnComplete?.Invoke();
        }
        else
        {
            OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("chyba_nespravny_login"));
        }
    } 
}
