using UnityEngine;

namespace Assets.Prepared.Scripts.Util
{
	public static class ImageUtil
	{
		/// <summary>
		/// A new size by size texture with the picture scaled into it; the given texture is left as it
		/// is, so its owner may destroy it.
		/// </summary>
		public static Texture2D ResizeToSquare(Texture2D texture, int size)
		{
			Texture2D square = new Texture2D(texture.width, texture.height);
			square.SetPixels(texture.GetPixels());
			return TextureSprite.ResizeTexture(square, size, size);
		}
	}
}
