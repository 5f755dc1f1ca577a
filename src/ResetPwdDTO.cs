/*
 * Requests a reset code by email; the response declares its own status, code and message.
 */
using System;

[Serializable]
public class GetResetPwdCodeRequestDTO
{
	public string email;
}

[Serializable]
public class GetResetPwdCodeResponseDTO
{
	public int		status;
	public string	code;
	public string	message;
}
