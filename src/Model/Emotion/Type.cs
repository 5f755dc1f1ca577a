namespace Model.Emotion
{
	/// <summary>
	/// The emotions, saved as numbers; their names name the emotions' pictures and sounds.
	/// </summary>
	public enum Type
	{
		nahnevany,
		prekvapeny,
		smutny,
		spokojny,
		vesely,
		vystraseny
	}
}
