/*
 * Records, saves, plays and clears a custom sound for the symbol shown by the UIPanelSymbol on
 * PanelCard. Update waits until the microphone has stopped, a clip exists and _quitRecording is
 * set. It then trims silence, saves the clip under the path built from the symbol's Id, points
 * Sound and Sound_SK at that Id, and re-initializes, which clears the in-memory clip. PlayRecorded
 * reads Sound to decide which source to play.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles audio recording for symbols.
/// </summary>
public class UIAudioRecorderSymbol : UIAudioRecorder
{
    protected UIPanelSymbol _uiPanelSymbol;

    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Microphone.IsRecording(null) && AudioUtil.HasClip() && _quitRecording)
        {
            // Reset first so the save runs once per recording rather than on every later frame.
            _quitRecording = false;
            GetComponentInChildren<Text>().color = ActiveColor;
            AudioUtil.TrimSilence();

            var symbol = _uiPanelSymbol.GetCard();
            var filePath = UIAudioRecorder.GetCustomAudioPath(symbol.Id);

            AudioUtil.SaveClip(filePath);

            symbol.Sound = symbol.Id;
            symbol.Sound_SK = symbol.Id;

            Initialize();
        }
    }

    /// <summary>
    /// Initializes the UI panel.
    /// </summary>
    public override void Initialize()
    {
        _uiPanelSymbol = PanelCard.GetComponent<UIPanelSymbol>();
        _symbol = _uiPanelSymbol.GetCard();

        foreach (var uiPanelAudioPickerButton in this.gameObject.GetComponentsInChildren<UIPanelAudioPickerButton>())
        {
            uiPanelAudioPickerButton.Initialize(_symbol);
        }

        AudioUtil.SetClip(null);
    }

    /// <summary>
    /// Plays the recorded sound.
    /// </summary>
    public override void PlayRecorded()
    {
        _symbol = _uiPanelSymbol.GetCard();
        // A non-empty Sound that differs from Id names a bundled clip under Resources/Audio, while
        // Sound equal to Id marks a recording saved by Update.
        if (_symbol.Id != _symbol.Sound && _symbol.Sound.Length > 0)
        {
            AudioUtil.SetClip(Resources.Load<AudioClip>(Path.Combine("Audio", _symbol.Sound)));
            AudioUtil.Play();
        }
        else if (!AudioUtil.HasClip())
        {
            // Reached when Sound equals Id or is empty and no clip is loaded, so the saved file
            // under persistentDataPath is played.
            AudioUtil.PlayCustomAudioClip(Path.Combine(Application.persistentDataPath, UIAudioRecorder.GetCustomAudioPath(_symbol.Sound)));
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
        _symbol = _uiPanelSymbol.GetCard();
        AudioUtil.SetClip(null);
        _symbol.Sound_SK = "";
        _symbol.Sound = "";

        RefreshContent();
    }
}
