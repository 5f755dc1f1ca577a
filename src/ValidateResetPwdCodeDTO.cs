/*
 * Checks an email's reset code; the response reports codeValid as a string, not a bool.
 */
using System;

[Serializable]
public class ValidateResetPwdCodeRequestDTO
{
	public string email;
	public string code;
}

[Serializable]
public class ValidateResetPwdCodeResponseDTO
{
	public int		status;
	public string	codeValid;
	public string	message;
}
