// Stand-in for Unity's engine: audio clips with real samples, an AudioSource that records what it
// was asked to play, the Microphone (records from the WAV file named by UNITY_MICROPHONE_WAV,
// silence where none is set) and the camera (WebCamTexture gives the picture in the image file
// named by UNITY_CAMERA_IMAGE, blank where none is set).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Assembly-CSharp-firstpass")]

namespace UnityEngine
{
	public enum AudioType
	{
		MPEG = 13,
		OGGVORBIS = 14
	}

	public sealed class AudioClip : Object
	{
		private float[] _data;

		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public float length
		{
			get { return frequency == 0 ? 0f : (float)samples / frequency; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip
			{
				name = name,
				samples = lengthSamples,
				channels = channels,
				frequency = frequency,
				_data = new float[lengthSamples * channels]
			};
		}

		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Copy(_data, offsetSamples * channels, data, 0, Math.Min(data.Length, _data.Length - offsetSamples * channels));
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, _data, offsetSamples * channels, Math.Min(data.Length, _data.Length - offsetSamples * channels));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		private float _playedAt = -1f;

		public AudioClip clip;
		public bool mute;

		/// <summary>Every clip the source was asked to play, in order.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip>();

		/// <summary>True while the clip's length has not passed on the stand-in's clock.</summary>
		public bool isPlaying
		{
			get { return clip != null && _playedAt >= 0f && Time.time < _playedAt + clip.length; }
		}

		public void Play()
		{
			Played.Add(clip);
			_playedAt = Time.time;
		}

		public void PlayOneShot(AudioClip audioClip)
		{
			Played.Add(audioClip);
		}
	}

	public static class Microphone
	{
		private static AudioClip _clip;
		private static float _startedAt;
		private static int _recorded;

		public static string[] devices
		{
			get { return new[] { "Stand-in microphone" }; }
		}

		/// <summary>Fills the clip from the WAV file at once; a looping or full clip stops only at End.</summary>
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			_clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			_startedAt = Time.time;
			_recorded = 0;
			string wav = Environment.GetEnvironmentVariable("UNITY_MICROPHONE_WAV");
			if (!string.IsNullOrEmpty(wav) && File.Exists(wav))
			{
				float[] source = Wav.Read(File.ReadAllBytes(wav), out int sourceChannels, out int sourceFrequency);
				int count = Math.Min(_clip.samples, (int)((long)source.Length / sourceChannels * frequency / sourceFrequency));
				float[] data = new float[count];
				for (int i = 0; i < count; i++)
				{
					data[i] = source[(int)((long)i * sourceFrequency / frequency) * sourceChannels];
				}
				_clip.SetData(data, 0);
				_recorded = count;
			}
			return _clip;
		}

		public static void End(string deviceName)
		{
			_clip = null;
		}

		public static bool IsRecording(string deviceName)
		{
			return _clip != null;
		}

		public static int GetPosition(string deviceName)
		{
			return _clip == null ? 0 : _recorded;
		}

		internal static void Reset()
		{
			_clip = null;
		}
	}

	/// <summary>Reads a PCM WAV file (8, 16, 24 or 32 bits) into interleaved samples.</summary>
	internal static class Wav
	{
		internal static float[] Read(byte[] bytes, out int channels, out int frequency)
		{
			frequency = 44100;
			channels = 1;
			int bits = 16;
			int pos = 12;
			while (pos + 8 <= bytes.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(bytes, pos, 4);
				int size = BitConverter.ToInt32(bytes, pos + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(bytes, pos + 10);
					frequency = BitConverter.ToInt32(bytes, pos + 12);
					bits = BitConverter.ToInt16(bytes, pos + 22);
				}
				else if (id == "data")
				{
					int step = bits / 8;
					size = Math.Min(size, bytes.Length - pos - 8);
					float[] result = new float[size / step];
					for (int i = 0; i < result.Length; i++)
					{
						int at = pos + 8 + i * step;
						result[i] = bits == 8 ? (bytes[at] - 128) / 128f
							: bits == 16 ? BitConverter.ToInt16(bytes, at) / 32768f
							: bits == 24 ? ((bytes[at] << 8 | bytes[at + 1] << 16 | bytes[at + 2] << 24) >> 8) / 8388608f
							: BitConverter.ToInt32(bytes, at) / 2147483648f;
					}
					return result;
				}
				pos += 8 + size + (size & 1);
			}
			return new float[0];
		}
	}

	public struct WebCamDevice
	{
		internal string _name;

		public string name
		{
			get { return _name; }
		}
	}

	public sealed class WebCamTexture : Texture
	{
		private bool _playing;

		public static WebCamDevice[] devices
		{
			get { return new[] { new WebCamDevice { _name = "Stand-in camera" } }; }
		}

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			Allocate(requestedWidth, requestedHeight, new Color32(0, 0, 0, 255));
		}

		public bool isPlaying
		{
			get { return _playing; }
		}

		/// <summary>Starts the camera: its picture is the image file that UNITY_CAMERA_IMAGE names.</summary>
		public void Play()
		{
			_playing = true;
			string file = Environment.GetEnvironmentVariable("UNITY_CAMERA_IMAGE");
			Texture2D picture = new Texture2D(2, 2);
			if (!string.IsNullOrEmpty(file) && File.Exists(file) && picture.LoadImage(File.ReadAllBytes(file)))
			{
				_width = picture.width;
				_height = picture.height;
				_pixels = picture._pixels;
			}
		}

		public void Stop()
		{
			_playing = false;
		}

		public Color[] GetPixels()
		{
			Color[] colors = new Color[_pixels.Length];
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i] = _pixels[i];
			}
			return colors;
		}
	}
}
