// Stand-in (small working replacement) for the app's server, written from the app's callers.
// Settings (environment variables): SERVER_PORT (default 8085).
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static void Main()
		{
			string port = Environment.GetEnvironmentVariable("SERVER_PORT");
			using (AppServer server = AppServer.Start(string.IsNullOrEmpty(port) ? 8085 : int.Parse(port)))
			{
				Console.WriteLine("Server listening on " + server.BaseUrl);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
