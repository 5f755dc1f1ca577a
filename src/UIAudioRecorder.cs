/*
 * Records a microphone clip for the card shown by the linked UIPanelCard, trims it and saves it as
 * a wav named by the card's id. It plays back either a bundled sound or that custom recording.
 * ToggleRecording starts a recording and raises _quitRecording. Update then waits until the
 * microphone has stopped while AudioUtil still holds a clip, and saves it once. Initialize
 * re-reads the card and clears the shared clip; RefreshContent runs it once per SetNeedRefresh.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIAudioRecorder : MonoBehaviour, IRefreshable
{
    public GameObject PanelCard;
    public Color RecordingColor;
    public Color ActiveColor;
    protected bool _quitRecording;
    private bool _needRefresh = true;
    protected UIPanelCard _uiPanelCard = null;
    protected Model.Symbol.BaseSymbol _symbol = null;

    void Start()
    {
        Initialize();
    }

    public static string GetCustomAudioPath(string cardId)
    {
        // Relative path; for example id "abc" gives custom/Audio/Card/abc.wav with platform
        // separators, and PlayRecorded joins it to persistentDataPath.
        return Path.Combine("custom", "Audio", "Card", cardId + ".wav");
    }

    void Update()
    {
        // A null device means the default microphone. _quitRecording makes the save happen once
        // per recording, not on every later frame with a stopped microphone.
        if (!Microphone.IsRecording(null) && AudioUtil.HasClip())
        {
            if (_quitRecording)
            {
                _quitRecording = false;
                GetComponentInChildren<Text>().color = ActiveColor;
                
                AudioUtil.TrimSilence();

                SequenceSymbol card = _uiPanelCard.GetCard();
                AudioUtil.SaveClip(GetCustomAudioPath(card.Id));
                // Pointing Sound at the card's own id marks it as a custom recording, which
                // PlayRecorded detects by comparing Id and Sound.
                card.Sound = card.Id;
                card.Sound_SK = card.Id;
                
                // Re-initializing clears AudioUtil's clip, so the save condition fails on the next
                // frame.
                Initialize();
            }
        }
    }

    public virtual void Initialize()
    {
        _uiPanelCard = PanelCard.GetComponent<UIPanelCard>();
        _symbol = _uiPanelCard.GetCard();
        
        UIPanelAudioPickerButton[] buttons = gameObject.GetComponentsInChildren<UIPanelAudioPickerButton>();
        foreach (var button in buttons)
        {
            button.Initialize(_symbol);
        }

        AudioUtil.SetClip(null);
    }

    public void ToggleRecording()
    {
        if (!Microphone.IsRecording(null))
        {
            // Non-looping 20-second buffer at 44100 Hz. Recording stops by itself after 20 s, and
            // Update still saves the clip.
            AudioUtil.SetClip(Microphone.Start(null, false, 20, 44100));
            _quitRecording = true;
            GetComponentInChildren<Text>().color = RecordingColor;
        }
        else
        {
            Microphone.End(null);
        }
    }

    public virtual void PlayRecorded()
    {
        // A Sound differing from Id names a bundled resource under Audio/. Otherwise, with no clip
        // held, the custom file named by Sound is played from persistent storage. If a clip is
        // already held, such as right after recording, that clip plays.
        if (_symbol.Id != _symbol.Sound && _symbol.Sound.Length > 0)
        {
            AudioUtil.SetClip(Resources.Load<AudioClip>("Audio/" + _symbol.Sound));
            AudioUtil.Play();
        }
        else if (!AudioUtil.HasClip())
        {
            AudioUtil.PlayCustomAudioClip(Path.Combine(Application.persistentDataPath, GetCustomAudioPath(_symbol.Sound)));
        }
        else
        {
            AudioUtil.Play();
        }
    }

    public virtual void DeleteRecording()
    {
        AudioUtil.SetClip(null);
        // Emptying both sound fields keeps PlayRecorded out of the bundled-resource branch.
        _symbol.Sound = "";
        _symbol.Sound_SK = "";
        Initialize();
    }

    public bool RefreshContent()
    {
        // Returns true only on the call that actually reinitialized; the flag ends false either
        // way.
        if (_needRefresh)
        {
            Initialize();
            _needRefresh = false;
            return true;
        }

        _needRefresh = false;
        return false;
    }

    public void SetNeedRefresh()
    {
        _needRefresh = true;
    }
}
