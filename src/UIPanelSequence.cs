/*
 * Edits a strip of symbol cards with an optional recorded clip and saves it as a sequence or a
 * task. Initialize loads a stored sequence's cards and model, and SetSymbol appends cards up to
 * 100. SaveSequence writes the on-screen cards through SequenceModel or TaskModel, stores a
 * recording as a WAV named after the resulting id, then resets to a new unsaved sequence. The
 * inherited _symbols and _symbolsGO are parallel lists kept in step by index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;


public class UIPanelSequence : UIPanelCard
{
    public ScrollRect scrollRect;

    /// <summary>
    /// Views marked dirty after each save; null slots are skipped.
    /// </summary>
    public Transform[] RefreshAfterSave = new Transform[2];

    public GameObject ButtonLine;

    protected List<GameObject> _symbolsGO = new List<GameObject>();

    /// <summary>
    /// -1 means the sequence in the editor has not been stored yet.
    /// </summary>
    protected int _currentSequenceId = -1;

    protected AudioClip _audioClip;

    private SequenceModel _sm;

    void Awake()
    {
    }

    public void Start()
    {
        // Reruns Initialize with the id held at start-up: an id set before Start reloads its
        // cards, while -1 only binds the line buttons.
        Initialize(_currentSequenceId);
    }

    /// <summary>
    /// For -1 the current symbols and _sm are kept; only the line buttons are reinitialised with
    /// the current model and clip. A saved id reloads its symbols and drops an unsaved recording.
    /// </summary>
    public virtual void Initialize(int sequenceId)
    {
        _currentSequenceId = sequenceId;

        // \u0161pecialny pr\u00edpad pre nov\u00fa nemenovan\u00fa sekvenciu
        if (sequenceId != -1)
        {
            LightClear();
            _audioClip = null;

            var sequenceSymbol = SequenceModel.getSequenceSymbols(_currentSequenceId);

            // Loading goes through SetSymbol, so a stored sequence longer than 100 symbols shows
            // only its first 100.
            foreach (var s in sequenceSymbol)
            {
                this.SetSymbol(s);
            }

            _sm = SequenceModel.GetSequence(_currentSequenceId);

        }

        var lines = ButtonLine.GetComponentsInChildren<UIButtonSequence>();

        foreach (var line in lines)
        {
            line.Initialize(_sm, _audioClip);
        }
    }

    public override void SetSymbol(SequenceSymbol symbol)
    {
        if (this._symbolsGO.Count >= 100)
        {
            return;
        }

        GameObject item = Instantiate(ItemSequenceSymbolPrefab, Vector3.zero, Quaternion.identity, ContentGO);

        // A prefab with the popup variant also receives this panel; otherwise the plain item is
        // initialised.
        var uiCardSequenceItemPopup = item.GetComponent<UICardSequenceItemPopup>();
        if (uiCardSequenceItemPopup != null)
        {
            uiCardSequenceItemPopup.Initialize(symbol, this);
        }
        else
        {
            item.GetComponent<UICardSequenceItem>().Initialize(symbol);
        }

        this._symbolsGO.Add(item);
        this._symbols.Add(symbol);

       
        Invoke("ScrollToRight", 0.05f);
    }

    public void RemoveSymbol(SequenceSymbol symbol)
    {
        // Matching is by reference, and the card object at the same index is destroyed, which
        // depends on both lists staying parallel.
        for (int index = 0; index < _symbols.Count; index++)
        {
            if (_symbols[index] == symbol)
            {
                _symbols.RemoveAt(index);
                Destroy(_symbolsGO.ToArray()[index]);

                _symbolsGO.RemoveAt(index);
            }
        }
    }

    public void ScrollToRight()
    {
        if (scrollRect)
            scrollRect.horizontalNormalizedPosition = 1;
    }

    protected void LightClear()
    {
        _baseClear();
    }

    public override void Clear()
    {
        // The id is reset only when the strip was already empty; SaveSequence sets it to -1 itself
        // after calling Clear.
        if (_symbolsGO.Count == 0)
        {
            _currentSequenceId = -1;
        }
        _audioClip = null;
        _sm = null;
        _baseClear();
    }

    protected void _baseClear()
    {
        _symbols.Clear();

        // currentCardId is blanked only on an already empty strip, e.g. by a second consecutive
        // call after the first destroyed the cards.
        if (_symbolsGO.Count == 0)
        {
            this.currentCardId = "";
        }
        else
        {
            for (int i = 0; i < _symbolsGO.Count; i++)
            {
                Destroy(_symbolsGO[i]);
            }

            _symbolsGO.Clear();
        }
    }

    public void SaveSequence(String type="")
    {
        // Content comes from the UICardSequenceItem components under ContentGO in hierarchy order,
        // not from _symbols; with none, nothing is saved and the editor is not reset.
        UICardSequenceItem[] uiSymbols = ContentGO.GetComponentsInChildren<UICardSequenceItem>();

        if (uiSymbols.Length == 0)
        {
            return;
        }

        StringBuilder sb = new StringBuilder();

        String del = "";
        // Builds a comma-separated id list with an optional |and suffix, e.g. ids 5 and 9, where
        // the first has an and mark, give 5|and,9.
        foreach (UICardSequenceItem symbol in uiSymbols)
        {
            sb.Append(del);
            sb.Append(symbol.GetSymbol().Id);

            if (symbol.HasAnd())
            {
                sb.Append("|and");
            }

            del = ",";
        }

        // The first write keeps an edited sequence's audio Id; a new sequence has no Id yet to name
        // the audio file.
        String audioId = _sm != null ? _sm.Sound : "";

        // Add returns the new id, which the audio file name below needs.
        if (_currentSequenceId >= 0)
        {
            if (type == "task")
            {
                TaskModel.UpdateTask(sb.ToString(), audioId, _currentSequenceId);
            } else
            {
                SequenceModel.UpdateSequence(sb.ToString(), audioId, _currentSequenceId);
            }
        }
        else
        {
            
            if (type == "task")
            {
                _currentSequenceId = TaskModel.AddSequence(sb.ToString(), audioId);
            }
            else
            {
                _currentSequenceId = SequenceModel.AddSequence(sb.ToString(), audioId);
            }

        }

        if (_audioClip != null)
        {
            // Saved in custom/Audio/Sequence under the id, the folder PlaySequence reads from when
            // a stored model names its sound.
            SavWav.Save(Path.Combine(Application.persistentDataPath, "custom", "Audio", "Sequence", _currentSequenceId.ToString()), _audioClip);
            audioId = _currentSequenceId.ToString();
        }

        // Without new audio, an edited sequence keeps its audio Id (empty when it has none).
        if (_audioClip == null && _sm != null)
        {
            audioId = _sm.Sound;
        }

        // A second write records the final audio id; a new sequence with no recording is written
        // only once, with an empty audio id.
        if ((_audioClip != null) || (_sm != null)) {
            if (type == "task")
            {
                TaskModel.UpdateTask(sb.ToString(), audioId, _currentSequenceId);
            }
            else
            {
                SequenceModel.UpdateSequence(sb.ToString(), audioId, _currentSequenceId);
            }
        }

        // Resets to a new unsaved sequence: Clear drops cards, clip and model, and Initialize(-1)
        // rebinds the line buttons with nulls.
        Clear();
        _currentSequenceId = -1;
        Initialize(_currentSequenceId);

        foreach (Transform t in RefreshAfterSave)
        {
            if (t != null)
            {
                t.GetComponent<IRefreshable>().SetNeedRefresh();
            }
        }
    }

    public void SaveTaskSequence()
    {
        SaveSequence("task");
    }

    public void PlaySequence()
    {
        UICardSequenceItem[] uiSymbols = this.ContentGO.GetComponentsInChildren<UICardSequenceItem>();

        // An unsaved recording takes precedence over the stored sound; with neither, nothing
        // plays.
        if (_audioClip != null)
        {
            AudioUtil.PlayOneShot(_audioClip);
        }
        else if (_sm != null && _sm.Sound.Length > 0)
        {
            AudioUtil.PlayCustomAudioClip(
                Path.Combine(Application.persistentDataPath, "custom",
                    "Audio", "Sequence", _sm.Sound + ".wav")
            );
        }
    }

    public AudioClip GetAudioClip()
    {
        return _audioClip;
    }

    public void SetAudioClip(AudioClip audioClip)
    {
        _audioClip = audioClip;
        // Setting a clip passes it to the line buttons, keeping the cards on screen; null clears the
        // clip without reinitialising.
        if (_audioClip != null)
        {
            foreach (var line in ButtonLine.GetComponentsInChildren<UIButtonSequence>())
            {
                line.Initialize(_sm, _audioClip);
            }
        }
    }
}
