// Stand-in for Unity's engine: Application, Screen, Time, SystemInfo, Debug, PlayerPrefs.
// Settings (environment variables): UNITY_PERSISTENT_DATA_PATH, UNITY_PLATFORM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum UserAuthorization
	{
		WebCam = 1
	}

	public static class Application
	{
		private static string _persistentDataPath;

		/// <summary>URLs given to OpenURL, in order (the stand-in opens no browser).</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		/// <summary>The folder from UNITY_PERSISTENT_DATA_PATH, else "PersistentData" in the working folder; tests set it.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
				{
					string setting = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					_persistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(setting) ? "PersistentData" : setting);
				}
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				string setting = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
				return Enum.TryParse(setting, out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
			}
		}

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Console.WriteLine("Application.OpenURL: " + url);
		}

		/// <summary>
		/// Always gives true in this stub, whatever the user has or has not allowed, while Unity
		/// reports whether the webcam or microphone has been granted.
		/// </summary>
		public static bool HasUserAuthorization(UserAuthorization mode)
		{
			return true;
		}

		internal static void Reset()
		{
			_persistentDataPath = null;
			OpenedUrls.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;

		public static Rect safeArea
		{
			// Always the full screen here, while Unity's safe area leaves out notches and rounded
			// corners on devices that have them.
			get { return new Rect(0f, 0f, width, height); }
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime
		{
			// A fixed step (StandIn.FrameTime) in this stub, where Unity measures the real time
			// the last frame took.
			get { return StandIn.FrameTime; }
		}
	}

	public static class SystemInfo
	{
		/// <summary>A stable id made from the machine's name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				using (SHA1 sha = SHA1.Create())
				{
					return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
				}
			}
		}
	}

	public class Logger
	{
		public bool logEnabled = true;
	}

	public static class Debug
	{
		public static readonly Logger unityLogger = new Logger();
		public static bool developerConsoleVisible { get; set; }

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		public static void LogException(Exception exception)
		{
			StandIn.Exceptions.Add(exception);
			Write("Exception: ", exception);
		}

		private static void Write(string level, object message)
		{
			if (unityLogger.logEnabled)
			{
				Console.Error.WriteLine(level + message);
			}
		}
	}

	/// <summary>Kept in PlayerPrefs.json in the persistent data folder, so they last between runs.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = File.Exists(FilePath)
						? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return _values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) ? v : "";
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			// Writes the file on every set, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		internal static void Reset()
		{
			_values = null;
		}
	}
}
