/*
 * Posts to the "unregister" route. Status 1 raises OnComplete. USER_NOT_EXISTS and
 * USER_LOGIN_FAILED raise the same message, and other failures raise a different one. None of
 * these strings are translated.
 */
using UnityEngine;

public class UnregisterHandler : ServerApiHandler<UnregisterRequestDTO, UnregisterResponseDTO>
{
    public override void Send(UnregisterRequestDTO dto)
    {
        Post("unregister", dto);
    }

    public override void OnResponse(UnregisterResponseDTO dto)
    {
        if(dto.status == 1)
        {
            OnComplete?.Invoke();
        } else
        {
            if(dto.message == "USER_NOT_EXISTS")
            {
                OnError?.Invoke("Chybné prihlasovacie údaje");
            } else if(dto.message == "USER_LOGIN_FAILED")
            {
                OnError?.Invoke("Chybné prihlasovacie údaje");
            } else
            {
                OnError?.Invoke("Neočakávaná chyba pri odregistrácií");
            }
        }
    }
}
