/*
 * Lists stored sequences as rows, rebuilding on Start and whenever RefreshContent finds the dirty
 * flag set. It binds itself in Injector so rows can call back. DeleteSequence removes the row and
 * the stored sequence. EditSequence loads the id into the editor panel and shows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelSequences : MonoBehaviour, IRefreshable
{
    public GameObject PanelSequenceRowPrefab;

    public Transform Content;

    public Transform PanelSequenceInit;

    protected List<GameObject> _sequenceRows = new List<GameObject>();

    /// <summary>
    /// Starts true, so the first RefreshContent rebuilds even after Start.
    /// </summary>
    protected bool _needRefresh = true;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Start()
    {
        Refresh();
    }

    void Update()
    {

    }

    public void Refresh()
    {

        this.Clear();

        var sequences = SequenceModel.GetSequences(true);

        foreach (var s in sequences)
        {
            var row = Instantiate(PanelSequenceRowPrefab, Vector3.zero, Quaternion.identity, this.Content);
            var panelSequenceRow = row.GetComponent<UIPanelSequenceRow>();

            _sequenceRows.Add(row);
            panelSequenceRow.Initialize(s);
        }

    }

    public virtual bool RefreshContent()
    {
        if (_needRefresh)
        {
            Refresh();
            _needRefresh = false;
            return true;
        }
        _needRefresh = false;
        return false;
    }

    public void Clear()
    {
        while (_sequenceRows.Count > 0)
        {
            Destroy(_sequenceRows[0]);
            _sequenceRows.RemoveAt(0);
        }
    }

    public virtual void DeleteSequence(int sequenceId)
    {
        var count = 0;
        foreach (GameObject go in _sequenceRows)
        {
            // Returning right after the removal keeps the foreach from continuing over a modified
            // list, which would throw; an id with no row leaves storage untouched.
            if (go.GetComponent<UIPanelSequenceRow>().GetId() == sequenceId)
            {
                Destroy(_sequenceRows[count]);
                _sequenceRows.RemoveAt(count);

                SequenceModel.Delete(sequenceId);
                return;
            }

            count++;
        }
    }

    public void EditSequence(int sequenceId)
    {

        this.PanelSequenceInit.GetComponent<UIPanelSequence>().Initialize(sequenceId);

        Injector.Resolve<UIState>().ShowPanelEditMain();
    }

    public virtual void SetNeedRefresh()
    {
        _needRefresh = true;
    }
}
