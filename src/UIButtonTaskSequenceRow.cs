/*
 * Task variant of the sequence row buttons: it routes edit and delete to the task row and task
 * sequences panels, and plays audio from the Task folder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class UIButtonTaskSequenceRow : UIButtonSequenceRow
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Hides the non-virtual base method rather than overriding it, so a call through a
    /// UIButtonSequenceRow reference runs the sequence version.
    /// </summary>
    new public void EditSequence()
    {
        var psr = SequenceRow.GetComponent<UIPanelTaskSequenceRow>();
        var ps = Injector.Resolve<UIPanelTaskSequences>();
        ps.EditSequence(psr.GetId());
    }

    public override void DeleteSequence()
    {
        SequenceRow.GetComponent<UIPanelTaskSequenceRow>().DeleteSequence();
    }

    public override void PlaySequence()
    {
        AudioUtil.PlayCustomAudioClip(Path.Combine(Application.persistentDataPath, "custom", "Audio", "Task", _sm.Sound + ".wav"));
    }
}
