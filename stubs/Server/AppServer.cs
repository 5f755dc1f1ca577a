// Stand-in (small working replacement) for the app's server, written from the app's callers
// (ServerApiService with its handlers and DTOs, ConfigurationService.DownloadAssets). Accounts,
// tokens, saved configurations and reset codes are kept in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace Server
{
	/// <summary>
	/// Serves the app's POST routes (a JSON object in, a JSON object out; status 1 is success, 0
	/// failure) and GET assets.zip, on a background thread until disposed.
	/// </summary>
	public sealed class AppServer : IDisposable
	{
		static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly object _lock = new object();
		readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
		readonly Dictionary<string, string> _configs = new Dictionary<string, string>();
		readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
		readonly Dictionary<string, string> _resetCodes = new Dictionary<string, string>();
		readonly Dictionary<string, Func<Dictionary<string, string>, Dictionary<string, object>>> _routes;
		readonly HttpListener _listener = new HttpListener();
		readonly byte[] _assetsZip = BuildAssetsZip();
		Thread _thread;

		public string BaseUrl { get; private set; }

		AppServer(int port)
		{
			BaseUrl = "http://127.0.0.1:" + port + "/";
			_routes = new Dictionary<string, Func<Dictionary<string, string>, Dictionary<string, object>>>
			{
				["register"] = Register, ["login"] = Login, ["unregister"] = Unregister,
				["save"] = Save, ["load"] = Load, ["setResetPwdCode"] = SetResetPwdCode,
				["validateResetPwdCode"] = ValidateResetPwdCode, ["resetPwd"] = ResetPwd,
			};
		}

		public static AppServer Start(int port)
		{
			AppServer server = new AppServer(port);
			server._listener.Prefixes.Add(server.BaseUrl);
			server._listener.Start();
			server._thread = new Thread(server.Listen) { IsBackground = true, Name = "AppServer" };
			server._thread.Start();
			return server;
		}

		public void Dispose()
		{
			_listener.Close();
			_thread.Join();
		}

		void Listen()
		{
			while (_listener.IsListening)
			{
				try
				{
					HttpListenerContext context = _listener.GetContext();
					ThreadPool.QueueUserWorkItem(_ => Serve(context));
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
				{
					// Dispose closed the listener, or a request failed before it arrived.
				}
			}
		}

		/// <summary>
		/// A route is the last segment of the path, so the app's base address may carry a prefix.
		/// Every handler runs under the lock.
		/// </summary>
		void Serve(HttpListenerContext context)
		{
			try
			{
				string path = context.Request.Url.AbsolutePath;
				Func<Dictionary<string, string>, Dictionary<string, object>> route = null;
				if (context.Request.HttpMethod == "POST") route = _routes.GetValueOrDefault(path.Substring(path.LastIndexOf('/') + 1));
				Dictionary<string, string> fields = route != null ? ReadFields(context.Request.InputStream) : null;
				if (context.Request.HttpMethod == "GET" && path.EndsWith("assets.zip", StringComparison.Ordinal))
				{
					Send(context.Response, 200, "application/zip", _assetsZip);
				}
				else if (route == null || fields == null)
				{
					byte[] text = Encoding.UTF8.GetBytes(route == null ? "Unknown route" : "The body is not a JSON object");
					Send(context.Response, route == null ? 404 : 400, "text/plain; charset=utf-8", text);
				}
				else
				{
					Dictionary<string, object> reply;
					lock (_lock)
					{
						reply = route(fields);
					}
					Send(context.Response, 200, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(reply, _jsonOptions));
				}
			}
			catch (Exception e)
			{
				// A client that went away, or the server closing; it must not end the process.
				Console.Error.WriteLine("AppServer: " + e.Message);
				context.Response.Abort();
			}
		}

		static void Send(HttpListenerResponse response, int statusCode, string contentType, byte[] body)
		{
			response.StatusCode = statusCode;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		/// <summary>
		/// The top-level fields of a JSON object as strings; null when the body is not a JSON object.
		/// </summary>
		static Dictionary<string, string> ReadFields(Stream body)
		{
			try
			{
				using JsonDocument document = JsonDocument.Parse(body);
				if (document.RootElement.ValueKind != JsonValueKind.Object) return null;
				Dictionary<string, string> fields = new Dictionary<string, string>();
				foreach (JsonProperty property in document.RootElement.EnumerateObject())
				{
					JsonElement value = property.Value;
					fields[property.Name] = value.ValueKind == JsonValueKind.String ? value.GetString()
						: value.ValueKind == JsonValueKind.Null ? "" : value.GetRawText();
				}
				return fields;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// The app's configuration files from the output folder assets/Configs, stored under that same
		/// path, so unpacking the archive into the app's data folder puts them where the app reads them.
		/// </summary>
		static byte[] BuildAssetsZip()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "assets", "Configs");
			using MemoryStream stream = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
			{
				string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json") : new string[0];
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					zip.CreateEntryFromFile(file, "assets/Configs/" + Path.GetFileName(file));
				}
			}
			return stream.ToArray();
		}

		static string Field(Dictionary<string, string> fields, string name)
		{
			return fields.GetValueOrDefault(name, "");
		}

		static Dictionary<string, object> Result(int status, string message = null, string name = null, string value = null)
		{
			Dictionary<string, object> result = new Dictionary<string, object> { ["status"] = status };
			if (message != null) result["message"] = message;
			if (name != null) result[name] = value;
			return result;
		}

		string NewToken(string email)
		{
			string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
			_tokens[token] = email;
			return token;
		}

		Dictionary<string, object> Register(Dictionary<string, string> fields)
		{
			string email = Field(fields, "email");
			if (_passwords.ContainsKey(email)) return Result(0, "USER_ALREADY_EXISTS", "token", "");
			_passwords[email] = Field(fields, "password");
			_configs[email] = Field(fields, "config");
			return Result(1, "OK", "token", NewToken(email));
		}

		Dictionary<string, object> Login(Dictionary<string, string> fields)
		{
			string email = Field(fields, "email");
			if (!_passwords.TryGetValue(email, out string password) || password != Field(fields, "password"))
			{
				return Result(0, "USER_LOGIN_FAILED", "token", "");
			}
			return Result(1, "OK", "token", NewToken(email));
		}

		Dictionary<string, object> Unregister(Dictionary<string, string> fields)
		{
			string email = Field(fields, "email");
			if (!_passwords.TryGetValue(email, out string password)) return Result(0, "USER_NOT_EXISTS");
			if (password != Field(fields, "password")) return Result(0, "USER_LOGIN_FAILED");
			_passwords.Remove(email);
			_configs.Remove(email);
			_resetCodes.Remove(email);
			// Removing entries while enumerating a Dictionary is allowed since .NET Core 3.0.
			foreach (KeyValuePair<string, string> token in _tokens)
			{
				if (token.Value == email) _tokens.Remove(token.Key);
			}
			return Result(1, "OK");
		}

		Dictionary<string, object> Save(Dictionary<string, string> fields)
		{
			if (!_tokens.TryGetValue(Field(fields, "token"), out string email)) return Result(0, "INVALID_TOKEN");
			_configs[email] = Field(fields, "config");
			return Result(1, "OK");
		}

		Dictionary<string, object> Load(Dictionary<string, string> fields)
		{
			if (!_tokens.TryGetValue(Field(fields, "token"), out string email)) return Result(0, "INVALID_TOKEN", "config", "");
			return Result(1, "OK", "config", _configs[email]);
		}

		/// <summary>
		/// The real server mails the code; this one prints it to standard output.
		/// </summary>
		Dictionary<string, object> SetResetPwdCode(Dictionary<string, string> fields)
		{
			string email = Field(fields, "email");
			if (!_passwords.ContainsKey(email)) return Result(0, "OPERATION_FAILED");
			string code = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
			_resetCodes[email] = code;
			Console.WriteLine("Reset code for " + email + ": " + code);
			return Result(1, "OK");
		}

		/// <summary>
		/// codeValid is the code itself when it matches, else "": the app sends it back to resetPwd.
		/// </summary>
		Dictionary<string, object> ValidateResetPwdCode(Dictionary<string, string> fields)
		{
			string email = Field(fields, "email");
			string code = Field(fields, "code");
			if (!_passwords.ContainsKey(email)) return Result(0, "OPERATION_FAILED", "codeValid", "");
			bool valid = _resetCodes.TryGetValue(email, out string kept) && kept == code;
			return Result(1, "OK", "codeValid", valid ? code : "");
		}

		Dictionary<string, object> ResetPwd(Dictionary<string, string> fields)
		{
			string email = Field(fields, "email");
			if (!_resetCodes.TryGetValue(email, out string kept) || kept != Field(fields, "code")) return Result(0);
			_passwords[email] = Field(fields, "password");
			_resetCodes.Remove(email);
			return Result(1);
		}
	}
}
