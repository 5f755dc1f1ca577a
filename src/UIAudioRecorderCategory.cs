using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles audio recording for categories.
/// </summary>
public class UIAudioRecorderCategory : UIAudioRecorder
{
    private Category _category;
    private UIPanelCategory _uiPanelCategory;

    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs once per recording: the clip is saved only after the microphone has stopped, a clip
        // exists and a stop was requested, so the save cannot repeat every frame.
        if (!Microphone.IsRecording(null) && AudioUtil.HasClip() && _quitRecording)
        {
            // Cleared first so the next frame does not save the same clip again.
            _quitRecording = false;
            GetComponentInChildren<Text>().color = ActiveColor;
            // Trimming must happen before saving so the stored file holds the trimmed clip.
            AudioUtil.TrimSilence();

            var category = _uiPanelCategory.GetCard();
            var filePath = UIAudioRecorderCategory.GetCustomAudioPath(category.Id);

            AudioUtil.SaveClip(filePath);

            // Pointing the sound key at the category's own id marks the sound as a custom
            // recording, which PlayRecorded reads as the custom-file case.
            category.Sound_SK = category.Id;

            // Re-initializing clears the shared clip, so a later PlayRecorded loads the saved file
            // from disk.
            Initialize();
        }
    }

    /// <summary>
    /// Gets the custom audio file path of the category.
    /// </summary>
    /// <param name="cardId">Card id</param>
    /// <returns>Audio file path</returns>
    public static string GetCustomAudioPath(string cardId)
    {
        // Relative path; callers prefix Application.persistentDataPath when reading. For id "abc"
        // it gives custom/Audio/Category/abc.wav.
        return Path.Combine("custom", "Audio", "Category", cardId + ".wav");
    }

    /// <summary>
    /// Initializes the UI panel.
    /// </summary>
    public override void Initialize()
    {
        _uiPanelCategory = PanelCard.GetComponent<UIPanelCategory>();
        _category = _uiPanelCategory.GetCard();

        foreach (var uiPanelAudioPickerButton in this.gameObject.GetComponentsInChildren<UIPanelAudioPickerButton>())
        {
            uiPanelAudioPickerButton.Initialize(_category);
        }

        AudioUtil.SetClip(null);
    }

    /// <summary>
    /// Plays the recorded sound.
    /// </summary>
    public override void PlayRecorded()
    {
        _category = _uiPanelCategory.GetCard();
        // A non-empty key that differs from the id names a built-in clip under Resources/Audio; a
        // key equal to the id means a recorded file.
        if (_category.Id != _category.Sound_SK && _category.Sound_SK.Length > 0)
        {
            AudioUtil.SetClip(Resources.Load<AudioClip>(Path.Combine("Audio", _category.Sound_SK)));
            AudioUtil.Play();
        }
        else if (!AudioUtil.HasClip())
        {
            AudioUtil.PlayCustomAudioClip(Path.Combine(Application.persistentDataPath, UIAudioRecorderCategory.GetCustomAudioPath(_category.Sound_SK)));
        }
        else
        {
            AudioUtil.Play();
        }
    }

    /// <summary>
    /// Clears the recording.
    /// </summary>
    public override void DeleteRecording()
    {
        _category = _uiPanelCategory.GetCard();
        AudioUtil.SetClip(null);
        // An empty key makes PlayRecorded skip the built-in branch.
        _category.Sound_SK = "";

        RefreshContent();
    }
}
