/// <summary>
/// Languages of the app, saved as numbers; the order follows Locale's columns.
/// </summary>
public enum Language
{
	SK,
	EN
}
