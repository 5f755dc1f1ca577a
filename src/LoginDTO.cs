/*
 * Login request with credentials, device id and platform; the response adds a token.
 */
using System;

[Serializable]
public class LoginRequestDTO {
    public string email;
    public string password;
    public string deviceId;
    public string platform;
}

[Serializable]
public class LoginResponseDTO : ResponseDTO
{
	public string token;
}
