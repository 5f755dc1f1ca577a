// Stand-in for the native gallery plug-in: decodes an image file into a Texture2D, scaled down so
// that its longer side is at most maxSize.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class NativeGallery
{
	public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true,
		bool generateMipmaps = true, bool linearColorSpace = false)
	{
		Texture2D image = new Texture2D(2, 2);
		if (!File.Exists(imagePath) || !image.LoadImage(File.ReadAllBytes(imagePath)))
		{
			return null;
		}
		if (maxSize <= 0 || Math.Max(image.width, image.height) <= maxSize)
		{
			return image;
		}
		float scale = (float)maxSize / Math.Max(image.width, image.height);
		int w = Math.Max(1, (int)(image.width * scale));
		int h = Math.Max(1, (int)(image.height * scale));
		Texture2D scaled = new Texture2D(w, h);
		scaled.SetPixels(image.Scaled(w, h).Select(c => (Color)c).ToArray());
		return scaled;
	}
}
