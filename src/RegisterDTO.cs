/*
 * Registration request, like login plus a config string; the response returns a token.
 */
using System;

[Serializable]
public class RegisterRequestDTO
{
	public string email;
	public string password;
	public string deviceId;
	public string platform;
	public string config;
}

[Serializable]
public class RegisterResponseDTO : ResponseDTO
{
	public string token;
}
