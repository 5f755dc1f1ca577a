/*
 * Row buttons for a saved sequence: they play its stored recording, or ask the row panel and the
 * sequences panel to delete or edit it. Initialize must run first, because PlaySequence reads the
 * stored model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class UIButtonSequenceRow : MonoBehaviour
{
    public GameObject SequenceRow;

    protected SequenceModel _sm;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Initialize(SequenceModel sm)
    {
        _sm = sm;

        // This branch only ever disables. When the row has no model or an empty sound, the object
        // named ButtonPlay becomes non-interactable and its label is dimmed to alpha 0.33.
        if (sm == null || sm.Sound.Length <= 0)
        {
            if (gameObject.name == "ButtonPlay")
            {
                var button = GetComponent<Button>();
                button.interactable = false;
                var text = GetComponentInChildren<Text>();
                var tmp = text.color;
                tmp.a = 0.33f;
                text.color = tmp;
            }
        }
    }

    public virtual void DeleteSequence()
    {
        SequenceRow.GetComponent<UIPanelSequenceRow>().DeleteSequence();
    }

    public void EditSequence()
    {
        var psr = SequenceRow.GetComponent<UIPanelSequenceRow>();
        var ps = Injector.Resolve<UIPanelSequences>();
        ps.EditSequence(psr.GetId());
    }

    public virtual void PlaySequence() {
        // For example, Sound "x" plays persistentDataPath/custom/Audio/Sequence/x.wav.
        AudioUtil.PlayCustomAudioClip(Path.Combine(Application.persistentDataPath, "custom", "Audio", "Sequence", _sm.Sound + ".wav"));
    }
}
