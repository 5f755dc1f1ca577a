/*
 * Builds and edits a task sequence as a horizontal row of symbol cards, with an optional recorded
 * sound. SetSymbol adds cards to _symbolsGO and _taskSymbols together, so the two lists match by
 * index, and RemoveSymbol and the clear methods rely on that pairing. SaveSequence reads the cards
 * from the scene hierarchy rather than from those lists and writes them through TaskModel. It
 * stores any recorded clip as a WAV named after the sequence id, resets the panel to a new
 * sequence and flags the panels in RefreshAfterSave for a refresh. The buttons in ButtonLine
 * receive the current TaskModel and clip whenever either one changes.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelTask : UIPanelCard
{
    /// <summary>
    /// Panels whose IRefreshable component is told to refresh after each save; null entries are
    /// skipped.
    /// </summary>
    public Transform[] RefreshAfterSave = new Transform[2];
    /// <summary>
    /// Card objects and their symbols are added together by SetSymbol, so index i in this list
    /// matches index i in _taskSymbols.
    /// </summary>
    protected List<GameObject> _symbolsGO = new List<GameObject>();
    protected List<Model.Symbol.TaskSymbol> _taskSymbols = new List<Model.Symbol.TaskSymbol>();
    /// <summary>
    /// Id of the sequence being edited, or -1 while the sequence has not been saved yet.
    /// </summary>
    protected int _currentSequenceId = -1;
    public ScrollRect scrollRect;
    public GameObject ButtonLine;
    protected AudioClip _audioClip;
    /// <summary>
    /// Stored sequence for the edited id; SaveSequence keeps its Sound when updating, and
    /// PlaySequence plays that sound when no new clip was recorded.
    /// </summary>
    private TaskModel _tm;

    public void Start()
    {
        Initialize(_currentSequenceId);
    }

    /// <summary>
    /// A sequenceId of -1 means a new, unsaved sequence: the symbol list is kept and _tm stays as
    /// it was. Any other id reloads the saved symbols and model, and drops an unsaved recording.
    /// </summary>
    public virtual void Initialize(int sequenceId)
    {
        _currentSequenceId = sequenceId;
        if (sequenceId != -1)
        {
            LightClear();
            _audioClip = null;
            foreach (Model.Symbol.TaskSymbol symbol in TaskModel.getTaskSymbols(_currentSequenceId))
                SetSymbol(symbol);

            _tm = TaskModel.GetSequence(_currentSequenceId);
        }
        foreach (UIButtonSequence button in ButtonLine.GetComponentsInChildren<UIButtonSequence>())
        { 
            button.Initialize(_tm, _audioClip);
        }
    }

    public override void Refresh(IDrawable symbol)
    {
        Clear();
        SetSymbol((Model.Symbol.TaskSymbol)symbol);
        currentCardId = ((Model.Symbol.BaseSymbol)symbol).Id;
    }

    public Model.Symbol.TaskSymbol GetCard()
    {
        // Always returns a first symbol. With no cards, a new custom symbol with Id "-1" is
        // appended. A single card with an empty Id is marked custom and given Id "-1". In every
        // other case the first card is returned unchanged.
        if (_taskSymbols.Count <= 0)
        {
            Model.Symbol.TaskSymbol s = new Model.Symbol.TaskSymbol();
            s.IsCustom = true;
            s.Id = "-1";
            _taskSymbols.Add(s);
        }
        else if (_taskSymbols.Count == 1 && _taskSymbols[0].Id == "")
        {
            _taskSymbols[0].IsCustom = true;
            _taskSymbols[0].Id = "-1";
        }
        return _taskSymbols[0];
    }

    public void SetSymbol(Model.Symbol.TaskSymbol symbol)
    {
        // Adding stops without any message once 100 cards are on screen.
        if (_symbolsGO.Count >= 100)
        {
            return;
        }

        GameObject g = Instantiate(ItemSequenceSymbolPrefab, Vector3.zero, Quaternion.identity, ContentGO);
        // Prefabs that have the popup component also receive this panel; other prefabs initialise
        // their plain sequence item with the symbol alone.
        UICardSequenceItemPopup ui = g.GetComponent<UICardSequenceItemPopup>();
        if (ui != null)
            ui.Initialize(symbol, this);
        else
            ((UISymbol)g.GetComponent<UICardSequenceItem>()).Initialize(symbol);
        _symbolsGO.Add(g);
        _taskSymbols.Add(symbol);
        // The short delay lets the layout grow with the new card before the view moves to its
        // right end.
        Invoke("ScrollToRight", 0.05f);
    }

    /// <summary>
    /// Removes this symbol (not others with the same Id) and its item at the same index.
    /// </summary>
    public void RemoveSymbol(Model.Symbol.TaskSymbol symbol)
    {
        for (int i = 0; i < _taskSymbols.Count; i++)
        {
            if (_taskSymbols[i] == symbol)
            {
                _taskSymbols.RemoveAt(i);
                GameObject.Destroy(_symbolsGO.ToArray()[i]);
                _symbolsGO.RemoveAt(i);
            }
        }
    }

    public void ScrollToRight()
    {
        if (scrollRect)
        {
            // 1 is the right edge of the horizontal scroll range.
            scrollRect.horizontalNormalizedPosition = 1;
        }
    }

    protected void LightClear()
    {
        // Unlike Clear, this keeps _currentSequenceId, _tm and the clip.
        _baseClear();
    }

    public override void Clear()
    {
        // The id is dropped only when no cards were shown. When cards are present Clear keeps the
        // id, so a caller that wants a new sequence must set -1 itself, as SaveSequence does.
        if (_symbolsGO.Count == 0)
        {
            _currentSequenceId = -1;
        }
        _audioClip = null;
        _tm = null;
        _baseClear(true);
    }

    protected void _baseClear(bool force = false)
    {
        // The symbol list is always emptied. When there are no card objects, only the card id is
        // reset and the queue in _symbolGOs is left alone.
        _taskSymbols.Clear();
        if (_symbolsGO.Count == 0)
        {
            currentCardId = "";
            return;
        }

        for (int i = _symbolsGO.Count, j = 0; j < i; j++)
            GameObject.Destroy(_symbolsGO[j]);
        _symbolsGO.Clear();

        while (_symbolGOs.Count > 0)
            GameObject.Destroy(_symbolGOs.Dequeue());
    }

    public void SaveSequence(string type = "")
    {
        // The saved order is the order of the cards under ContentGO in the hierarchy, not the
        // order of _taskSymbols. With no cards, nothing is stored and the panel is left as it is.
        UICardSequenceItem[] items = ContentGO.GetComponentsInChildren<UICardSequenceItem>();
        if (items.Length == 0)
        {
            return;
        }

        StringBuilder sequenceString = new StringBuilder();
        string delimiter = "";
        // Builds comma-separated ids and adds "|and" to each card whose and-button is set. For
        // example, cards 12, 7 (with and) and 3 give "12,7|and,3".
        foreach (UICardSequenceItem item in items)
        {
            sequenceString.Append(delimiter);
            sequenceString.Append(item.GetSymbol().Id);
            if (item.HasAnd())
                sequenceString.Append("|and");
            delimiter = ",";
        }

        string tSound = _tm != null ? _tm.Sound : "";
        // The sequence is stored first (an edited task keeps its sound) so that a new sequence gets
        // an id, which then names the audio file. The task is updated a second time to record the
        // sound name.
        if (_currentSequenceId >= 0)
        {
            TaskModel.UpdateTask(sequenceString.ToString(), tSound, _currentSequenceId);
        }
        else
        {
            _currentSequenceId = TaskModel.AddSequence(sequenceString.ToString(), tSound);
        }

        if (_audioClip != null)
        {
            // The file goes under the persistent data folder at custom/Audio/Task/<id>;
            // PlaySequence later looks for this name with ".wav" appended.
            SavWav.Save(Path.Combine(Application.persistentDataPath, "custom", "Audio", "Task", _currentSequenceId.ToString()), _audioClip);
            tSound = _currentSequenceId.ToString();
            TaskModel.UpdateTask(sequenceString.ToString(), tSound, _currentSequenceId);
        }

        // Clear sets _tm to null and drops the clip. The id is then forced to -1 so the panel
        // starts a new sequence, and Initialize hands the null model to the sequence buttons.
        Clear();
        _currentSequenceId = -1;
        Initialize(_currentSequenceId);
        foreach (Transform panel in RefreshAfterSave)
            if (panel != null)
                panel.GetComponent<IRefreshable>().SetNeedRefresh();
    }

    public void SaveTaskSequence()
    {
        SaveSequence("task");
    }

    public void PlaySequence()
    {
        UICardSequenceItem[] items = ContentGO.GetComponentsInChildren<UICardSequenceItem>();

        // A clip recorded in this session takes precedence over the stored sound file; when there
        // is neither, nothing plays.
        if (_audioClip != null)
        {
            AudioUtil.PlayOneShot(_audioClip);
        }
        else if (_tm != null && _tm.Sound.Length > 0)
        {
            AudioUtil.PlayCustomAudioClip(Path.Combine(Application.persistentDataPath, "custom", "Audio", "Task", _tm.Sound + ".wav"));
        }
    }

    public AudioClip GetAudioClip()
    {
        return _audioClip;
    }
    public void SetAudioClip(AudioClip audioClip)
    {
        _audioClip = audioClip;
        // The new clip is passed on to the sequence buttons, keeping the cards on screen.
        if (_audioClip != null)
        {
            foreach (UIButtonSequence button in ButtonLine.GetComponentsInChildren<UIButtonSequence>())
                button.Initialize(_tm, _audioClip);
        }
    }
}
