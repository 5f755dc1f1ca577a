using UnityEngine;
using System.IO;

public static class TextureSprite {
    
    /// <summary>
    /// Creates an empty overlay to be used for coloring.
    /// </summary>
    /// <description>
    /// TextureFormat.ARGB32 - 8 bits for each channel
    /// False - don't generate mipmaps
    /// </description>
    /// <returns>The empty overlay.</returns>
    public static Texture2D CreateEmptyTexture(int size)
    {
        // size by size, every pixel white; all SetPixel calls go to the GPU in one Apply.
        var tex = new Texture2D(size, size, TextureFormat.ARGB32, false);
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                tex.SetPixel(x, y, Color.white);
            }
        }
        tex.Apply();
        return tex;
    }

    /// <summary>
    /// Loads the sprite from path.
    /// according to:
    /// https://stackoverflow.com/questions/38168516/how-to-correctly-load-new-sprite-in-runtime
    /// </summary>
    /// <returns>The sprite from path, returns null if not file not found.</returns>
    /// <param name="path">Path.</param>
    public static Sprite LoadSpriteFromPath(string path)
    {
        if (File.Exists(path))
        {
            byte[] imageBytes = File.ReadAllBytes(path);
            // The 1x1 size is a placeholder; LoadImage replaces size and format from the file's
            // data.
            var texture = new Texture2D(1, 1);
            texture.LoadImage(imageBytes);
            // Covers the whole texture with a centred pivot.
            return  Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            
        }
        return null;
    }

    /// <summary>
    /// Resizes the texture.
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="texture">Texture the texture to resize</param>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    public static Texture2D ResizeTexture(Texture2D texture, int width, int height) {
        // Blit scales the source into the target size on the GPU.
        RenderTexture rt = RenderTexture.GetTemporary(width, height);
        Graphics.Blit(texture, rt);
        // Resizes in place: the caller's texture is changed and returned, not copied.
        texture.Reinitialize(width, height);

        // ReadPixels reads from RenderTexture.active, so swap it in and restore the previous one
        // afterwards.
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = rt;
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();

        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(rt);

        return texture; 
    }
}
