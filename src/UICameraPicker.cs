/*
 * Shows a live preview from the first webcam and passes a captured frame to a caller. TakePhoto
 * must succeed first: it creates the camera texture once, stores the callback and enables the
 * object. While enabled, Update keeps the camera playing; TakeSnapshot copies the frame and hides
 * the object, which lets OnDisable stop the camera.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICameraPicker : MonoBehaviour
{
    WebCamTexture wct;
    public RawImage previewImage;
    Action<Texture2D> callback;

    // Start is called before the first frame update
    void Start()
    {

    }

    public bool TakePhoto(Action<Texture2D> callback)
    {
        if (wct == null)
        {
            if (!Application.HasUserAuthorization(UserAuthorization.WebCam))
            {
                Debug.Log("WebCam without permission");
                return false;
            }

            // With no devices, a default device is used as the not-found marker checked below.
            WebCamDevice device = WebCamTexture.devices.Length > 0 ? WebCamTexture.devices[0] : new WebCamDevice();
            if (device.Equals(new WebCamDevice()))
            {
                Debug.Log("WebCam device not found");
                return false;
            }

            wct=new WebCamTexture(device.name,1024,728, 60);
        }

        previewImage.texture = wct;

        this.callback = callback;
        gameObject.SetActive(true);
        return true;
    }

    public void Back()
    {
        gameObject.SetActive(false);
    }

    public void TakeSnapshot()
    {
        // Uses the texture's actual size, which can differ from the size requested at creation.
        Texture2D photo = new Texture2D(wct.width, wct.height);
        photo.SetPixels(wct.GetPixels());
        photo.Apply();

        if (callback != null)
        {
            callback(photo);
        }

        Back();
    }

    private void Update()
    {
        // Runs every enabled frame, so reopening after Back restarts the camera that OnDisable
        // stopped.
        if (wct && !wct.isPlaying)
        {
            wct.Play();
        }
    }

    private void OnDisable()
    {
        if (wct && wct.isPlaying)
        {
            wct.Stop();
        }
    }
}
