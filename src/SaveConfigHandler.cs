using UnityEngine;

public class SaveConfigHandler : ServerApiHandler<SaveConfigRequestDTO, SaveConfigResponseDTO>
{
    public override void Send(SaveConfigRequestDTO dto)
    {
        Post("save", dto);
    }

    /// <summary>
    /// Any other failure message ends silently, with neither callback raised.
    /// </summary>
    public override void OnResponse(SaveConfigResponseDTO dto)
    {
        if(dto.status == 1)
        {
            if(OnComplete != null)
            {
                OnComplete();
            }
        }
        else if(dto.message == "INVALID_TOKEN")
        {
            Injector.Resolve<UserService>().LogoutUser();
            OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("chyba_neprihlaseny_pouzivatel"));
        }
    }
}
