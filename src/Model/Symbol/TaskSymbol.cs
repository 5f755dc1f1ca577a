namespace Model.Symbol
{
	/// <summary>
	/// Symbol copy within a task, flagged when its step is done ("id|check").
	/// </summary>
	public class TaskSymbol : BaseSymbol
	{
		public bool isDone;

		public TaskSymbol()
		{
		}

		public TaskSymbol(BaseSymbol symbol)
		{
			CopyFrom(symbol);
		}

		public static bool IsDone(string entry)
		{
			foreach (string part in entry.Split('|'))
			{
				if (part == "check")
				{
					return true;
				}
			}

			return false;
		}
	}
}
