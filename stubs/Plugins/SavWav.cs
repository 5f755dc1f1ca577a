// Stand-in for the SavWav plug-in: writes an AudioClip as a 16-bit PCM WAV file and trims silence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class SavWav
{
	/// <summary>Saves under the persistent data folder (a relative name is taken from there), adding ".wav" where the name lacks it and creating the folder.</summary>
	public static bool Save(string filename, AudioClip clip)
	{
		if (!filename.ToLowerInvariant().EndsWith(".wav"))
		{
			filename += ".wav";
		}
		filename = Path.Combine(Application.persistentDataPath, filename);
		Directory.CreateDirectory(Path.GetDirectoryName(filename));

		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
		using (BinaryWriter writer = new BinaryWriter(File.Create(filename)))
		{
			writer.Write(Encoding.ASCII.GetBytes("RIFF"));
			writer.Write(36 + samples.Length * 2);
			writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			writer.Write(16);
			writer.Write((short)1);
			writer.Write((short)clip.channels);
			writer.Write(clip.frequency);
			writer.Write(clip.frequency * clip.channels * 2);
			writer.Write((short)(clip.channels * 2));
			writer.Write((short)16);
			writer.Write(Encoding.ASCII.GetBytes("data"));
			writer.Write(samples.Length * 2);
			foreach (float sample in samples)
			{
				writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * short.MaxValue));
			}
		}
		return true;
	}

	/// <summary>A new clip without the leading and trailing samples quieter than min.</summary>
	public static AudioClip TrimSilence(AudioClip clip, float min)
	{
		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
		int start = 0;
		while (start < samples.Length && Math.Abs(samples[start]) < min)
		{
			start++;
		}
		int end = samples.Length;
		while (end > start && Math.Abs(samples[end - 1]) < min)
		{
			end--;
		}
		List<float> kept = new List<float>(new ArraySegment<float>(samples, start, end - start));
		AudioClip trimmed = AudioClip.Create(clip.name, kept.Count / clip.channels, clip.channels, clip.frequency, false);
		trimmed.SetData(kept.ToArray(), 0);
		return trimmed;
	}
}
