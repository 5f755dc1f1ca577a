/*
 * Account removal request with email and password; the response adds nothing to ResponseDTO.
 */
using System;

[Serializable]
public class UnregisterRequestDTO
{
	public string email;
	public string password;
}

[Serializable]
public class UnregisterResponseDTO : ResponseDTO
{

}
