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
/// that the engine stand-in, the Injector and the app's own caches keep between tests.
/// </summary>
public abstract class AppHarness : IDisposable
{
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
		new GameObject("LoadManager").AddComponent<LoadManager>();
		StandIn.Frame();
		App = Injector.Resolve<App>();
	}

	protected string ConfigPath => Path.Combine(DataPath, "config.json");

	protected static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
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
