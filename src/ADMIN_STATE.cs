/// <summary>
/// The panel UIAdminManager has open.
/// </summary>
public enum ADMIN_STATE
{
	DEFAULT,
	CREATE_SYMBOL,
	CREATE_CATEGORY,
	CATEGORIES,
	CATEGORY,
	EDIT_CATEGORY,
	EDIT_SYMBOL
}
