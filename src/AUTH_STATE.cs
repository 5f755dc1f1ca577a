/// <summary>
/// The panel UIAuthManager has open.
/// </summary>
public enum AUTH_STATE
{
	DEFAULT,
	LANGUAGES,
	REGISTER,
	LOGIN,
	SYNC,
	RESET_PWD_REQ,
	RESET_PWD,
	UNREGISTER
}
