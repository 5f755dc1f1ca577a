/*
 * Posts the configuration DTO to the "save" route, reports success through OnComplete, and on
 * failure raises a translated error.
 */
using UnityEngine;

public class SaveConfigHandler : ServerApiHandler<SaveConfigRequestDTO, SaveConfigResponseDTO>
{
    public override void Send(SaveConfigRequestDTO dto)
    {
        // The DTO is passed unchanged; the base Post turns it into JSON.
        Post("save", dto);
    }

    /// <summary>
    /// An invalid token logs the user out; any other failure gets the generic message.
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
        else
        {
            OnError?.Invoke(Injector.Resolve<LocalizationService>().Translate("Pri operácii nastala chyba!"));
        }
    }
}
