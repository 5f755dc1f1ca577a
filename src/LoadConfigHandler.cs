/*
 * Posts to the "load" route. On status 1 it applies the returned config JSON to App through
 * ConfigurationService, writes config.json and raises OnComplete. On failure it raises a
 * translated error, and an expired token also logs the user out.
 */
using UnityEngine;

public class LoadConfigHandler : ServerApiHandler<LoadConfigRequestDTO, LoadConfigResponseDTO>
{
    public override void Send(LoadConfigRequestDTO dto)
    {
        Post("load", dto);
    }

    public override void OnResponse(LoadConfigResponseDTO dto)
    {
        if(dto.status == 1)
        {
            ConfigurationService configurationService = Injector.Resolve<ConfigurationService>();
            configurationService.LoadUserConfigurationOffline(dto.config);
            // The returned value is ignored, which is enough because the write happens during the
            // call.
            configurationService.SaveUserConfigurationToFile();

            if(OnComplete != null)
            {
                OnComplete();
            }
        } 
        else
        {
            // An expired token logs the user out; other failures get the generic message.
            if(dto.message == "INVALID_TOKEN")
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
}
