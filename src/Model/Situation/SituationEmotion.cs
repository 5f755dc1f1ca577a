using System;

namespace Model.Situation
{
	/// <summary>
	/// The emotion the user chose for a situation, over the template's own.
	/// </summary>
	[Serializable]
	public class SituationEmotion
	{
		public string Situation;
		public string Emotion;

		public SituationEmotion()
		{
		}

		public SituationEmotion(string situation, string emotion)
		{
			Situation = situation;
			Emotion = emotion;
		}
	}
}
