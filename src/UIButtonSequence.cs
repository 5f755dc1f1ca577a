/*
 * Forwards save, play and clear commands to whichever of the sequence and task panels is assigned,
 * or to both if both are set, and records a voice clip. ToggleRecording starts microphone capture
 * into AudioUtil and arms a flag. Update then waits for the microphone to stop and finishes that
 * recording once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonSequence : MonoBehaviour
{
    public UIPanelSequence UIPanelSeq;
    public UIPanelTask UIPanelTask;
    public bool UseAudioPlayback;
    public Color RecordingColor;
    public Color ActiveColor;


    Button _button;
    /// <summary>
    /// Armed by ToggleRecording and cleared in Update, so trimming the clip and handing it over
    /// happen once per recording, not on every idle frame.
    /// </summary>
    bool _quitRecording = false;

    void Start()
    {
        _button = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if (UseAudioPlayback)
        {
            // Capture ends on a second ToggleRecording call, or when the 20-second clip fills,
            // because it is started without looping.
            if (!Microphone.IsRecording(null))
            {
                if (AudioUtil.HasClip()
                    && _quitRecording)
                {
                    _quitRecording = false;
                    var txt = GetComponentInChildren<Text>();
                    txt.color = ActiveColor;
                    AudioUtil.TrimSilence();
                    if (UIPanelSeq != null)
                        UIPanelSeq.SetAudioClip(AudioUtil.GetClip());
                    if (UIPanelTask != null)
                        UIPanelTask.SetAudioClip(AudioUtil.GetClip());
                }
            }
        }
    }

    public void Initialize(SequenceModel sm, AudioClip ac)
    {
        if (_button == null)
            _button = GetComponent<Button>();

        // Resets to an opaque, enabled button first, so a button dimmed by an earlier call is
        // restored.
        var text = _button.GetComponentInChildren<Text>();
        var tmp = text.color;
        tmp.a = 1f;
        text.color = tmp;
        _button.interactable = true;

        if (gameObject.name == "ButtonPlaySequence")
        {
            // Only the play button is dimmed, and only when there is no saved sound and no clip.
            // An empty Sound with ac null disables it; a non-null ac keeps it enabled.
            if (sm == null || sm.Sound.Length == 0)
                if (ac == null)
                {
                    _button.interactable = false;
                    tmp.a = 0.33f;
                    text.color = tmp;
                }
        }
    }

    public void SaveTaskSequence()
    {
        if (UIPanelSeq != null)
            UIPanelSeq.SaveTaskSequence();
        if (UIPanelTask != null)
            UIPanelTask.SaveTaskSequence();
    }

    public void SaveSequence()
    {
        if (UIPanelSeq != null)
            UIPanelSeq.SaveSequence("");
        if (UIPanelTask != null)
            UIPanelTask.SaveSequence("");
    }

    public void PlaySequence()
    {
        if (UIPanelSeq != null)
            UIPanelSeq.PlaySequence();
        if (UIPanelTask != null)
            UIPanelTask.PlaySequence();
    }

    public void ClearSequence()
    {
        if (UIPanelSeq != null)
            UIPanelSeq.Clear();
        if (UIPanelTask != null)
            UIPanelTask.Clear();
    }    

    public void ToggleRecording()
    {
        if (!Microphone.IsRecording(null))
        {
            // Records from the default device for up to 20 seconds at 44100 Hz. The panels' clips
            // are cleared so that none keeps an old clip while recording runs.
            AudioUtil.SetClip(Microphone.Start(null, false, 20, 44100));
            _quitRecording = true;

            GetComponentInChildren<Text>().color = RecordingColor;

            if (UIPanelSeq != null)
                UIPanelSeq.SetAudioClip(null);
            if (UIPanelTask != null)
                UIPanelTask.SetAudioClip(null);
        }
        else
            Microphone.End(null);
    }
}
