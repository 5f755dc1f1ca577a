/*
 * Switches the card editor between its image, color and audio picker panels, activating exactly
 * one at a time, and writes a texture to a PNG file.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using System.IO;

public class UIPanelCardNew2 : MonoBehaviour
{
    public GameObject PanelImagePicker;
    public GameObject PanelColorPicker;
    public GameObject PanelAudioPicker;


    void Start()
    {

    }

    void Update()
    {

    }

    public virtual void ShowImagePickerContent()
    {
        PanelImagePicker.SetActive(true);
        PanelColorPicker.SetActive(false);
        PanelAudioPicker.SetActive(false);
    }

    public virtual void ShowColorPickerContent()
    {
        PanelImagePicker.SetActive(false);
        PanelColorPicker.SetActive(true);
        PanelAudioPicker.SetActive(false);
    }

    public virtual void ShowAudioPickerContent()
    {
        PanelImagePicker.SetActive(false);
        PanelColorPicker.SetActive(false);
        PanelAudioPicker.SetActive(true);
    }

    /// <summary>
    /// Copies through a temporary RenderTexture so ReadPixels can fetch the pixels into a new
    /// readable texture, then encodes that copy as PNG. Always returns true; a failed file write
    /// throws instead.
    /// </summary>
    public bool SaveTextureToFile(Texture2D texture, string fullFileName)
    {
        var temporaryRT = RenderTexture.GetTemporary(texture.width, texture.height, 0,
            RenderTextureFormat.Default, RenderTextureReadWrite.Linear);
        Graphics.Blit(texture, temporaryRT);
        var previous = RenderTexture.active;
        // ReadPixels reads from the active RenderTexture, so it is swapped in here and the
        // previous one is restored right after.
        RenderTexture.active = temporaryRT;
        Texture2D myTexture2D = new Texture2D(texture.width, texture.height);
        myTexture2D.ReadPixels(new Rect(0, 0, temporaryRT.width, temporaryRT.height), 0, 0);
        myTexture2D.Apply();
        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(temporaryRT);
        File.WriteAllBytes(fullFileName, myTexture2D.EncodeToPNG());
        Destroy(myTexture2D);
        return true;
    }
}
