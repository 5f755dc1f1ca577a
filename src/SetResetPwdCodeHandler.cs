using UnityEngine;

public class SetResetPwdCodeHandler : ServerApiHandler<SetResetPwdCodeRequestDTO, SetResetPwdCodeResponseDTO>
{
    public override void Send(SetResetPwdCodeRequestDTO dto)
    {
        Post("setResetPwdCode", dto);
    }

    /// <summary>
    /// Every failure raises OnError; the message itself serves as the translation key.
    /// </summary>
    public override void OnResponse(SetResetPwdCodeResponseDTO dto)
    {
        if(dto.status == 1)
        {
            OnComplete?.Invoke();
        } 
        else
        {
            OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("Pri operácii nastala chyba!"));
        }
    }
}
