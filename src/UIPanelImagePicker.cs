/*
 * Lets the user give the card held by a UIPanelCard an image or remove it. An image comes either
 * from a file picked through StandaloneFileBrowser or from the camera through CameraService.
 * Picked files are loaded, shrunk to a 300 pixel square and handed to the ProcessImageFromGallery
 * hook, while camera results arrive in processCameraResult. Both paths and DeleteClick end by
 * refreshing the panel card and dimming or restoring the delete button label, according to whether
 * the card has a texture. A denied camera permission is reported through the optional ErrorText.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;
using System.IO;
using System;
using SFB;
using Assets.Prepared.Scripts.Util;

public class UIPanelImagePicker : MonoBehaviour
{
    public GameObject PanelCard;
    public GameObject DeleteButton;
    public Text ErrorText;
    public Color ActiveColor;
    /// <summary>
    /// Handed to CameraService.TakePhoto along with the result callback.
    /// </summary>
    public GameObject cameraPicker;

    protected UIPanelCard _uiPanelCard;

    // Use this for initialization
    void Start()
    {
        _uiPanelCard = PanelCard.GetComponent<UIPanelCard>();
        IDrawable symbol = _uiPanelCard.GetCard();
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));
    }

    /// <summary>
    /// The alpha is written into the shared ActiveColor field, so it stays changed afterwards; only
    /// the label is dimmed, and the button itself is not disabled.
    /// </summary>
    protected void _activateButton(Button button, bool active)
    {
        Text text = button.GetComponentInChildren<Text>();
        if (active == true) {
            ActiveColor.a = 1f;
        }
        else {
            ActiveColor.a = 0.33f;
        }
        text.color = ActiveColor;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public virtual void ImagePickClick() {

        ClearErrorText();

        LocalizationService localizationService = Injector.Resolve<LocalizationService>();
        string[] supportedExtensions =  new string[]{ "png", "jpg", "jpeg" };
        var extensions = new[] {
            new ExtensionFilter(localizationService.Translate("vyber_zobrazit_obrazky"), supportedExtensions )
        };

        // Single selection with an empty start directory; when no path comes back, nothing
        // happens.
        var paths = StandaloneFileBrowser.OpenFilePanel(localizationService.Translate("vyber_nacitat_obrazok"), "", extensions, false);
        if(paths.Length != 0) {
            HandleImageFromGallery(paths[0]);
        }
    }

    private void HandleImageFromGallery(string selectedImagePath) {
        // A missing file is ignored silently, and no error text is shown.
        if (System.IO.File.Exists(selectedImagePath)) {

            Texture2D largeTexture = NativeGallery.LoadImageAtPath(selectedImagePath, 300, false, false, false);

            Texture2D babyTexture = ImageUtil.ResizeToSquare(largeTexture, 300);

            // Only the square copy is kept; the loaded original is destroyed and unused memory is
            // reclaimed before the hook runs.
            Destroy(largeTexture);
            Resources.UnloadUnusedAssets();
            GC.Collect();

            ProcessImageFromGallery(babyTexture);
        }
    }

    /// <summary>
    /// Empty here, so in the base class a picked file changes nothing on the card.
    /// </summary>
    public virtual void ProcessImageFromGallery(Texture2D imageTexture) {
    }

    public virtual void DeleteClick()
    {
        IDrawable symbol = _uiPanelCard.GetCard();
        symbol.SetTexture(null);
        _uiPanelCard.Refresh(symbol);
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));
    }

    public virtual void CameraClick() {

        ClearErrorText();

        CameraService cameraService = Injector.Resolve<CameraService>();
        // processCameraResult is passed as the callback; only a Denied permission shows an error,
        // and other results are just logged.
        NativeCamera.Permission permission = cameraService.TakePhoto(cameraPicker, processCameraResult);
        Debug.Log("NativeCamera permission " + permission);
        if (permission.Equals(NativeCamera.Permission.Denied))
        {
            ShowCameraErrorText();
        }
    }

    public void ClearErrorText() {
        if(ErrorText != null) {
            ErrorText.text = "";
        }
    }

    public void ShowCameraErrorText() {
        if(ErrorText != null) {
            LocalizationService localizationService = Injector.Resolve<LocalizationService>();
            ErrorText.text = localizationService.Translate("chybaju_permissny_camera");
        }
    }

    public void ShowGalleryErrorText() {
        if(ErrorText != null) {
            LocalizationService localizationService = Injector.Resolve<LocalizationService>();
            ErrorText.text = localizationService.Translate("chybaju_permissny_gallery");
        }
    }
    

    public virtual void processCameraResult(Texture2D texture2d) {
        IDrawable symbol = _uiPanelCard.GetCard();
        // With a null texture the card keeps its image but is still refreshed.
        if (texture2d != null) {
            // Scales the photo to the 300x300 size also produced by the gallery path.
            TextureSprite.ResizeTexture(texture2d, 300, 300);
            texture2d.Apply(true);
            symbol.SetTexture(texture2d);
        }
        _uiPanelCard.Refresh(symbol);
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));
    }
}
