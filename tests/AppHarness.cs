using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as the example does (UIGlobal with its AudioSource, ServerApiBehaviour, then
/// LoadManager), its persistent data in a fresh temporary folder, after resetting the static state
/// that the engine stand-in, the Injector and the app's own caches keep between tests. One server
/// replacement serves the whole run; the app reaches it as the example's settings say.
/// </summary>
public abstract class AppHarness : IDisposable
{
	protected static readonly global::Server.AppServer Server = StartServer();

	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "app-tests", Guid.NewGuid().ToString("N"));
	protected App App;
	protected AudioSource Audio;
	protected ServerApiBehaviour ServerApi;

	protected AppHarness()
	{
		Directory.CreateDirectory(DataPath);
		Start();
	}

	/// <summary>Starts the app again on the same data, as a second launch.</summary>
	protected void Start()
	{
		ResetStaticState();
		Application.persistentDataPath = DataPath;

		GameObject global = new GameObject("UIGlobal");
		global.SetActive(false);
		UIGlobal uiGlobal = global.AddComponent<UIGlobal>();
		uiGlobal.Audio = Audio = global.AddComponent<AudioSource>();
		global.SetActive(true);

		ServerApi = new GameObject("ServerApi").AddComponent<ServerApiBehaviour>();
		ServerApi.BaseUrl = Server.BaseUrl;
		new GameObject("LoadManager").AddComponent<LoadManager>();
		StandIn.Frame();
		App = Injector.Resolve<App>();
	}

	protected string ConfigPath => Path.Combine(DataPath, "config.json");

	private static global::Server.AppServer StartServer()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		global::Server.AppServer server = global::Server.AppServer.Start(port);
		Environment.SetEnvironmentVariable("APP_ASSETS_URL", server.BaseUrl + "assets.zip");
		return server;
	}

	private static void ResetStaticState()
	{
		StandIn.Reset();
		FieldInfo singletons = typeof(Injector).GetField("_singletons", BindingFlags.Static | BindingFlags.NonPublic);
		((IDictionary)singletons.GetValue(null)).Clear();

		foreach (Type type in typeof(App).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly || f.FieldType.IsValueType || f.FieldType == typeof(string))
				{
					continue;
				}
				object value = f.GetValue(null);
				if (value is IList list && !(value is Array))
				{
					list.Clear();
				}
				else if (!(value is IDictionary) && !(value is Array) && !(value is System.Random) && !(value is Delegate))
				{
					f.SetValue(null, null);
				}
			}
		}
	}

	public virtual void Dispose()
	{
		StandIn.Reset();
		try
		{
			Directory.Delete(DataPath, true);
		}
		catch (IOException)
		{
		}
	}
}
