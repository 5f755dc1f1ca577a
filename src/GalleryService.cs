/*
 * Lets the user pick one PNG or JPEG file in a native file dialog. It loads the file into a
 * texture, scales that to 512 by 512 and hands the result to the callback. If the dialog returns
 * no path, the callback is never invoked.
 */
using System;
using UnityEngine;

public class GalleryService
{
    public void PickImage(Action<Texture2D> callback)
    {
        Texture2D texture = null;
        var extensions = new[] { new SFB.ExtensionFilter("Image Files", "png", "jpg", "jpeg") };
        var paths = SFB.StandaloneFileBrowser.OpenFilePanel("Open File", "", extensions, false);
        if (paths.Length > 0)
        {
            var filePath = paths[0];
            if (System.IO.File.Exists(filePath))
            {
                byte[] fileData = System.IO.File.ReadAllBytes(filePath);
                // The 2x2 size is only a starting size, since LoadImage resizes the texture to the
                // image's dimensions.
                texture = new Texture2D(2, 2);
                texture.LoadImage(fileData);
            }
            texture = TextureSprite.ResizeTexture(texture, 512, 512);
            callback(texture);
        }
    }
}
