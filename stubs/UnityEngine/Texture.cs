// Stand-in for Unity's engine: textures that hold real pixels (decoded with StbImageSharp, encoded
// with StbImageWriteSharp), render textures, Graphics.Blit, sprites and the Animator. The renderer
// itself is a stand-in: reading pixels from the screen gives a blank (white) picture.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum RenderTextureFormat
	{
		Default = 7
	}

	public enum RenderTextureReadWrite
	{
		Linear = 1
	}

	public enum TextureFormat
	{
		ARGB32 = 5,
		RGBA32 = 4
	}

	public class Texture : Object
	{
		internal Color32[] _pixels;
		internal int _width;
		internal int _height;

		public int width
		{
			get { return _width; }
		}

		public int height
		{
			get { return _height; }
		}

		internal void Allocate(int w, int h, Color32 fill)
		{
			_width = w;
			_height = h;
			_pixels = new Color32[w * h];
			for (int i = 0; i < _pixels.Length; i++)
			{
				_pixels[i] = fill;
			}
		}

		/// <summary>Scales the pixels to the given size (nearest neighbour).</summary>
		internal Color32[] Scaled(int w, int h)
		{
			Color32[] result = new Color32[w * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					int sx = Math.Min(_width - 1, x * _width / Math.Max(1, w));
					int sy = Math.Min(_height - 1, y * _height / Math.Max(1, h));
					result[y * w + x] = _pixels[sy * _width + sx];
				}
			}
			return result;
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Allocate(width, height, new Color32(205, 205, 205, 255));
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < _width && y < _height)
			{
				_pixels[y * _width + x] = color;
			}
		}

		public Color GetPixel(int x, int y)
		{
			return _pixels[Mathf.Clamp(y, 0, _height - 1) * _width + Mathf.Clamp(x, 0, _width - 1)];
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < _pixels.Length && i < colors.Length; i++)
			{
				_pixels[i] = colors[i];
			}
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

		/// <summary>
		/// Does nothing here, since readers use the pixel array directly, while Unity uploads the
		/// pixels to the GPU.
		/// </summary>
		public void Apply(bool updateMipmaps = true)
		{
		}

		public bool Reinitialize(int width, int height)
		{
			Allocate(width, height, new Color32(0, 0, 0, 0));
			return true;
		}

		/// <summary>Reads from RenderTexture.active, or from the screen, which the stand-in renders blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x;
					int sy = (int)source.y + y;
					Color32 c = rt != null && sx >= 0 && sy >= 0 && sx < rt._width && sy < rt._height
						? rt._pixels[sy * rt._width + sx]
						: new Color32(255, 255, 255, 255);
					SetPixel(destX + x, destY + y, c);
				}
			}
		}

		/// <summary>Decodes a PNG or JPG; Unity's rows run bottom to top.</summary>
		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			Allocate(image.Width, image.Height, default(Color32));
			for (int y = 0; y < _height; y++)
			{
				for (int x = 0; x < _width; x++)
				{
					int i = ((_height - 1 - y) * _width + x) * 4;
					_pixels[y * _width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(TopDown(), _width, _height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		private byte[] TopDown()
		{
			byte[] data = new byte[_width * _height * 4];
			for (int y = 0; y < _height; y++)
			{
				for (int x = 0; x < _width; x++)
				{
					Color32 c = _pixels[y * _width + x];
					int i = ((_height - 1 - y) * _width + x) * 4;
					data[i] = c.r;
					data[i + 1] = c.g;
					data[i + 2] = c.b;
					data[i + 3] = c.a;
				}
			}
			return data;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			Allocate(width, height, default(Color32));
		}

		public static RenderTexture GetTemporary(int width, int height)
		{
			// Makes a new texture on each call and ReleaseTemporary keeps nothing, where Unity
			// pools temporary textures for reuse.
			return new RenderTexture(width, height, 0);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format,
			RenderTextureReadWrite readWrite)
		{
			return new RenderTexture(width, height, depthBuffer);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}
	}

	public static class Graphics
	{
		/// <summary>Scales the source's pixels into the destination.</summary>
		public static void Blit(Texture source, RenderTexture dest)
		{
			// A nearest-neighbour copy on the CPU, where Unity draws the source with the GPU using
			// its filter mode.
			dest._pixels = source.Scaled(dest._width, dest._height);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// Keeps only the texture: the rect and the pivot are ignored, unlike Unity, which
			// crops to the rect and stores the pivot.
			return new Sprite { texture = texture };
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return Create(texture, rect, pivot);
		}
	}

	/// <summary>Records the triggers and bools it is given.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();
		public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			Triggers.Add(name);
		}

		public void SetBool(string name, bool value)
		{
			Bools[name] = value;
		}
	}
}
