/*
 * Takes a photo through the UICameraPicker component on the given object and passes the callback
 * the result of TextureSprite.ResizeTexture with 512 and 512. The picker's true or false comes
 * back as Granted or Denied.
 */
using System;
using UnityEngine;

public class CameraService
{
    public NativeCamera.Permission TakePhoto(GameObject imagePicker, Action<UnityEngine.Texture2D> callback)
    {
        if (imagePicker.GetComponent<UICameraPicker>().TakePhoto((texture) => {
            callback(resize(texture));
        }))
        {
            return NativeCamera.Permission.Granted;
        }

        return NativeCamera.Permission.Denied;
    }

    private Texture2D resize(Texture2D texture)
    {
        return TextureSprite.ResizeTexture(texture, 512, 512);
    }
}
