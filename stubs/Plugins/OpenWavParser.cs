// Stand-in for the WAV parser plug-in: reads a PCM WAV file's bytes back into an AudioClip.
using UnityEngine;

public static class OpenWavParser
{
	public static AudioClip ByteArrayToAudioClip(byte[] wavFile, string name = "", bool stream = false)
	{
		float[] samples = Wav.Read(wavFile, out int channels, out int frequency);
		AudioClip clip = AudioClip.Create(name, samples.Length / channels, channels, frequency, stream);
		clip.SetData(samples, 0);
		return clip;
	}
}
