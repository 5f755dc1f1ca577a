/*
 * Holds an id with its SK and EN text.
 */
using System;

namespace Model
{
	[System.Serializable]
	public class Locale
    {
        public string Id;
		public string SK;
		public string EN;
	}
}
