/*
 * Posts to the "resetPwd" route. Status 1 raises OnComplete, and any other status raises OnError
 * with the message string as written, without translation.
 */
using UnityEngine;

public class ResetPwdHandler : ServerApiHandler<ResetPwdRequestDTO, ResetPwdResponseDTO>
{
    UserService _userService;
    string _email;

    public override void Send(ResetPwdRequestDTO dto)
    {
        _userService = Injector.Resolve<UserService>();
        _email = dto.email;
        Post("resetPwd", dto);
    }

    public override void OnResponse(ResetPwdResponseDTO dto)
    {
        if(dto.status == 1)
        {
            OnComplete?.Invoke();
            Debug.Log("password reset successfull");
        } 
        else
        {
            OnError?.Invoke("Pri operácii nastala chyba!");
            Debug.Log("password reset failed!");
        }
    }
}
