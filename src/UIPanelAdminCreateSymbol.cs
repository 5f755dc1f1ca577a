/*
 * Form for a new custom symbol with a name, an image from the gallery or camera, a category and an
 * optional recorded sound. Reset builds the symbol with a free id and picks the first microphone.
 * The sound buttons then move through record, stop, and play or remove, and UpdateSoundButtons
 * shows only those that fit the current state. SaveSymbol adds the symbol to the App and writes
 * its sound, image and the configuration to disk.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminCreateSymbol : MonoBehaviour
{
    public UIInputSymbolName UIInputSymbolName;
    public RawImage PhotoRawImage;
    public GameObject cameraPicker;
    public UIButtonAdminSelectCategory UIButtonAdminSelectCategory;
    public Button ButtonRecordSound;
    public Button ButtonStopRecording;
    public Button ButtonPlaySound;
    public Button ButtonRemoveSound;

    private App _app;
    private UIAdminManager _uiAdminManager;
    private Model.Symbol.BaseSymbol _symbol;
    private Texture2D _texture;
    private bool _shouldSaveSound = false;
    private string _microphoneDeviceName;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Reset()
    {
        _app = Injector.Resolve<App>();
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
        Destroy(_texture);
        _texture = TextureSprite.CreateEmptyTexture(512);
        PhotoRawImage.texture = _texture;
        _shouldSaveSound = false;
        _microphoneDeviceName = null;
        // With no devices the name stays null, which the Microphone API treats as the default
        // device.
        if(Microphone.devices.Length > 0)
        {
            _microphoneDeviceName = Microphone.devices[0];
        }
        var numberOfSymbols = _app.GetSymbolsCount();
        while (_app.GetSymbolById("c" + (numberOfSymbols + 1)) != null) numberOfSymbols++;
        _symbol = new Model.Symbol.BaseSymbol();
        _symbol.Id = "c" + (numberOfSymbols + 1);
        _symbol.Locale = "vlastne";
        _symbol.Border = _symbol.Id + "_image";
        _symbol.CategoryId = "2";
        _symbol.Name = Injector.Resolve<LocalizationService>().Translate(_symbol.Locale);
        _symbol.Sound = null;
        _symbol.IsCustom = true;
        UIInputSymbolName.Initialize(_symbol);
        UIButtonAdminSelectCategory.Initialize(_app.GetCategoryById(_symbol.CategoryId), ChangeCategory);
        UpdateSoundButtons();
    }

    public void PickImage()
    {
        var galleryService = Injector.Resolve<GalleryService>();
        galleryService.PickImage(SaveImage);
    }

    public void TakePhoto()
    {
        var cameraService = Injector.Resolve<CameraService>();
        cameraService.TakePhoto(cameraPicker, SaveImage);
    }

    private void SaveImage(Texture2D texture)
    {
        Destroy(_texture);
        _texture = texture;
        PhotoRawImage.texture = _texture;
    }

    public void RecordSound()
    {
        // Records into a looping 5-second clip at 44100 Hz, so a longer take overwrites the start
        // of the buffer.
        var clip = Microphone.Start(_microphoneDeviceName, true, 5, 44100);
        AudioUtil.SetClip(clip);
        UpdateSoundButtons();
    }

    /// <summary>
    /// Marks the sound for saving and names its file after the symbol id. The clip itself stays
    /// with AudioUtil until SaveSymbol.
    /// </summary>
    public void StopRecording()
    {
        var lastIndex = Microphone.GetPosition(_microphoneDeviceName);
        Microphone.End(_microphoneDeviceName);
        _shouldSaveSound = true;
        _symbol.Sound = _symbol.Id + "_sound";
        UpdateSoundButtons();
    }

    public void PlaySound()
    {
        AudioUtil.Play();
        UpdateSoundButtons();
    }

    public void RemoveSound()
    {
        _shouldSaveSound = false;
        _symbol.Sound = null;
        UpdateSoundButtons();
    }

    public void SaveSymbol()
    {
        _app.AddSymbol(_symbol);
        // The sound is written only if a recording was stopped and not removed since.
        if (_shouldSaveSound)
        {
            AudioUtil.SaveClip(UIAudioRecorder.GetCustomAudioPath(_symbol.Sound));
        }
        _symbol.Image1 = _symbol.Border;
        _symbol.Image2 = _symbol.Border;
        var data = _texture.EncodeToPNG();
        File.WriteAllBytes(DrawingService.GetCustomPicturePath(_symbol.Border, true), data);

        Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
        _uiAdminManager.OpenAdminPanel();
    }

    /// <summary>
    /// Record shows only when nothing is recording and no sound is kept; stop shows only while
    /// recording; play and remove show only when a sound is kept.
    /// </summary>
    private void UpdateSoundButtons()
    {
        ButtonRecordSound.gameObject.SetActive(!Microphone.IsRecording(_microphoneDeviceName) && !_shouldSaveSound);
        ButtonStopRecording.gameObject.SetActive(Microphone.IsRecording(_microphoneDeviceName));
        ButtonPlaySound.gameObject.SetActive(_shouldSaveSound);
        ButtonRemoveSound.gameObject.SetActive(_shouldSaveSound);
    }

    /// <summary>
    /// Stop any recording left running when the panel is hidden.
    /// </summary>
    private void OnDisable()
    {
        Microphone.End(_microphoneDeviceName);
    }

    /// <summary>
    /// The symbol is not in any category yet, so only its id changes here. The edit panel, by
    /// contrast, moves an existing symbol between categories.
    /// </summary>
    private void ChangeCategory(Category newCategory) =>
        _symbol.CategoryId = newCategory.Id;

}
