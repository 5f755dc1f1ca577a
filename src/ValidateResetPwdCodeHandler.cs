/*
 * Posts to the "validateResetPwdCode" route. On status 1 it stores the server's codeValid flag and
 * the request email on UserService, then raises OnComplete. A status-1 reply with codeValid false
 * still completes, so callers must check resetPwdCodeValid. Other statuses raise the translated
 * generic error.
 */
using UnityEngine;

public class ValidateResetPwdCodeHandler : ServerApiHandler<ValidateResetPwdCodeRequestDTO, ValidateResetPwdCodeResponseDTO>
{
    UserService _userService;
    string _email;

    public override void Send(ValidateResetPwdCodeRequestDTO dto)
    {
        _userService = Injector.Resolve<UserService>();
        _email = dto.email;
        Post("validateResetPwdCode", dto);
    }

    public override void OnResponse(ValidateResetPwdCodeResponseDTO dto)
    {
        if(dto.status == 1)
        {
            _userService.resetPwdCodeValid = dto.codeValid;
            _userService.email = _email;
            Debug.Log("received codeValid:" + dto.codeValid);
            OnComplete?.Invoke();
        } 
        else
        {
            OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("Pri operácii nastala chyba!"));
        }
    }
}
