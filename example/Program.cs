// The host's part: does what Unity does at launch. It creates the scene's root objects with the
// app's components (UIGlobal with its AudioSource first, since LoadManager's first launch calls
// UIGlobal; ServerApiBehaviour with its address from APP_SERVER_URL), which runs their Awake,
// then runs frames (Start, Update, coroutines) and prints what the app loaded.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameObject global = new GameObject("UIGlobal");
		global.SetActive(false);
		UIGlobal uiGlobal = global.AddComponent<UIGlobal>();
		uiGlobal.Audio = global.AddComponent<AudioSource>();
		global.SetActive(true);

		GameObject server = new GameObject("ServerApi");
		server.SetActive(false);
		server.AddComponent<ServerApiBehaviour>().BaseUrl =
			Environment.GetEnvironmentVariable("APP_SERVER_URL") ?? "http://127.0.0.1:8085/";
		server.SetActive(true);

		new GameObject("LoadManager").AddComponent<LoadManager>();

		StandIn.Frames(10);

		App app = Injector.Resolve<App>();
		Console.WriteLine("Categories: " + app.GetCategoriesCount());
		Console.WriteLine("Symbols: " + app.GetSymbols().Count);
		Console.WriteLine("Configuration: " + Path.Combine(Application.persistentDataPath, "config.json"));
	}
}
