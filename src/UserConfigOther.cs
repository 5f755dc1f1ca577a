/*
 * Serializable wrapper for language, sequences, tasks and audio mute.
 */
using System;

[Serializable]
public class UserConfigOther
{
    public Language Language;

    public SequenceModel[] Sequences;
    public TaskModel[] Tasks;
    public bool IsAudioMute;
}
