/*
 * Email-only request; its response declares its own status and message fields.
 */
using System;

[Serializable]
public class SetResetPwdCodeRequestDTO
{
	public string email;
}

[Serializable]
public class SetResetPwdCodeResponseDTO
{
	public int		status;
	public string	message;
}
