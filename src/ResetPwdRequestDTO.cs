/*
 * Sets a new password from email and reset code; the response holds only a status.
 */
using System;

[Serializable]
public class ResetPwdRequestDTO
{
	public string email;
	public string code;
	public string password;
}

[Serializable]
public class ResetPwdResponseDTO
{
	public int		status;
}
