using System;
using System.Collections.Generic;

namespace Model.Emotion
{
	/// <summary>
	/// The user's face for one emotion and gender ("on" or "ona"): the index of each body part's
	/// picture. The indexes are kept in two lists, since dictionaries are not saved.
	/// </summary>
	[Serializable]
	public class Basic
	{
		public string gender;
		public string emotion;
		public List<string> bodyParts = new List<string>();
		public List<int> bodyPartIndexes = new List<int>();

		public Basic()
		{
		}

		public Basic(string gender, string emotion, Dictionary<string, int> bodyParts)
		{
			this.gender = gender;
			this.emotion = emotion;
			_setBodyPartIndex(bodyParts);
		}

		public Dictionary<string, int> GetBodyPartIndex()
		{
			Dictionary<string, int> bodyPartIndex = new Dictionary<string, int>();
			for (int i = 0; i < bodyParts.Count; i++)
			{
				bodyPartIndex[bodyParts[i]] = bodyPartIndexes[i];
			}

			return bodyPartIndex;
		}

		private void _setBodyPartIndex(Dictionary<string, int> bodyPartIndex)
		{
			bodyParts = new List<string>(bodyPartIndex.Keys);
			bodyPartIndexes = new List<int>(bodyPartIndex.Values);
		}

		/// <summary>
		/// The stored face, or the first picture of every body part where none is stored.
		/// </summary>
		public static Basic GetEmotion(string gender, string emotion)
		{
			Basic stored = _find(gender, emotion);
			if (stored != null)
			{
				return stored;
			}

			Dictionary<string, int> bodyParts = new Dictionary<string, int>();
			foreach (string bodyPart in new[] { "hlava", "vlasy", "obocie_celo", "oci_nos", "usta_brada" })
			{
				bodyParts.Add(bodyPart, 0);
			}

			return new Basic(gender, emotion, bodyParts);
		}

		public static List<Type> GetActiveEmotions()
		{
			return _getApp().GetActiveEmotionsList();
		}

		public static Type[] GetEmotions()
		{
			return (Type[])Enum.GetValues(typeof(Type));
		}

		/// <summary>
		/// Throws ArgumentException for a name that is not an emotion.
		/// </summary>
		public static Type GetEmotionType(string emotion)
		{
			return (Type)Enum.Parse(typeof(Type), emotion);
		}

		public static void UpdateOrAdd(string gender, string emotion, Dictionary<string, int> bodyParts)
		{
			Basic stored = _find(gender, emotion);
			if (stored != null)
			{
				stored._setBodyPartIndex(bodyParts);
				return;
			}

			_getApp().Emotions.Add(new Basic(gender, emotion, bodyParts));
		}

		public static void SaveConfig()
		{
			_getApp().SaveConfig();
		}

		private static Basic _find(string gender, string emotion)
		{
			foreach (Basic basic in _getApp().Emotions)
			{
				if (basic.gender == gender && basic.emotion == emotion)
				{
					return basic;
				}
			}

			return null;
		}

		private static App _getApp()
		{
			return Injector.Resolve<App>();
		}
	}
}
