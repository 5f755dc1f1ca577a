// Stand-in for the file browser plug-in (SFB): no dialog can be shown here, so it answers with the
// path that the setting UNITY_FILE_BROWSER_PATH names, or with none (a cancelled dialog).
using System;

namespace SFB
{
	public struct ExtensionFilter
	{
		public string Name;
		public string[] Extensions;

		public ExtensionFilter(string filterName, params string[] filterExtensions)
		{
			Name = filterName;
			Extensions = filterExtensions;
		}
	}

	public static class StandaloneFileBrowser
	{
		public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
		{
			string path = Environment.GetEnvironmentVariable("UNITY_FILE_BROWSER_PATH");
			return string.IsNullOrEmpty(path) ? new string[0] : new[] { path };
		}
	}
}
