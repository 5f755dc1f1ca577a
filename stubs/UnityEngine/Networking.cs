// Stand-in for Unity's engine: UnityWebRequest, doing real HTTP through HttpClient (and reading
// file:// addresses from disk), with audio clips decoded from WAV, OGG (NVorbis) or MP3 (NLayer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] _data;

		public byte[] data
		{
			get { return _data; }
		}

		public string text
		{
			get { return _data == null ? null : Encoding.UTF8.GetString(_data); }
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public sealed class DownloadHandlerAudioClip : DownloadHandler
	{
		private readonly AudioType _type;

		public DownloadHandlerAudioClip(string url, AudioType audioType)
		{
			_type = audioType;
		}

		public static AudioClip GetContent(UnityWebRequest www)
		{
			DownloadHandlerAudioClip handler = (DownloadHandlerAudioClip)www.downloadHandler;
			float[] samples;
			int channels = 1;
			int frequency;
			using (MemoryStream stream = new MemoryStream(handler._data))
			{
				if (handler._type == AudioType.OGGVORBIS)
				{
					using (NVorbis.VorbisReader reader = new NVorbis.VorbisReader(stream, false))
					{
						channels = reader.Channels;
						frequency = reader.SampleRate;
						samples = new float[reader.TotalSamples * channels];
						reader.ReadSamples(samples, 0, samples.Length);
					}
				}
				else if (handler._type == AudioType.MPEG)
				{
					NLayer.MpegFile reader = new NLayer.MpegFile(stream);
					channels = reader.Channels;
					frequency = reader.SampleRate;
					List<float> all = new List<float>();
					float[] buffer = new float[4096];
					int read;
					while ((read = reader.ReadSamples(buffer, 0, buffer.Length)) > 0)
					{
						all.AddRange(new ArraySegment<float>(buffer, 0, read));
					}
					samples = all.ToArray();
				}
				else
				{
					samples = Wav.Read(handler._data, out channels, out frequency);
				}
			}
			AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension(www.url), samples.Length / channels, channels, frequency, false);
			clip.SetData(samples, 0);
			return clip;
		}
	}

	public sealed class UploadHandlerRaw
	{
		internal readonly byte[] _data;

		public UploadHandlerRaw(byte[] data)
		{
			_data = data;
		}
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest _request;

		public override bool isDone
		{
			get { return _request.isDone; }
		}
	}

	public class UnityWebRequest : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient();
		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
		private Task _task;

		public string url;
		public string method;
		public UploadHandlerRaw uploadHandler;
		public DownloadHandler downloadHandler;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
		}

		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get; private set; }

		public bool isHttpError
		{
			get { return responseCode >= 400; }
		}

		public bool isDone
		{
			get { return _task != null && _task.IsCompleted; }
		}

		/// <summary>
		/// The value is only ever 0 or 1 here, unlike Unity, which reports the fraction received
		/// while a download is running.
		/// </summary>
		public float downloadProgress
		{
			get { return isDone ? 1f : 0f; }
		}

		public void SetRequestHeader(string name, string value)
		{
			_headers[name] = value;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			_task = Send();
			return new UnityWebRequestAsyncOperation { _request = this };
		}

		private async Task Send()
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile)
				{
					SetData(File.ReadAllBytes(uri.LocalPath));
					responseCode = 200;
					return;
				}

				HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri);
				if (uploadHandler != null)
				{
					message.Content = new ByteArrayContent(uploadHandler._data);
				}
				foreach (KeyValuePair<string, string> header in _headers)
				{
					if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
					{
						message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}

				using (HttpResponseMessage response = await _client.SendAsync(message).ConfigureAwait(false))
				{
					responseCode = (long)response.StatusCode;
					SetData(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
					if (responseCode >= 400)
					{
						error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				isNetworkError = true;
				error = e.Message;
			}
		}

		private void SetData(byte[] data)
		{
			if (downloadHandler != null)
			{
				downloadHandler._data = data;
			}
		}

		/// <summary>
		/// This method does nothing here, unlike Unity, where Dispose frees the request's native
		/// resources.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public static class UnityWebRequestMultimedia
	{
		public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAudioClip(uri, audioType) };
		}
	}
}
