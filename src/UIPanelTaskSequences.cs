/*
 * Lists every task sequence returned by TaskModel.GetSequences(true) as a row and handles editing
 * and deleting those sequences. The panel binds itself in the injector on Awake so that the rows
 * can resolve it. RefreshContent rebuilds the list only while _needRefresh is set. Deleting a
 * sequence also removes its sound file and flags the myTasks panel for a refresh.
 */
using UnityEngine;

public class UIPanelTaskSequences : UIPanelSequences
{
    public GameObject myTasks;

    private void Awake()
    {
        Injector.Bind<UIPanelTaskSequences>(this);
    }

    public void Start()
    {
        RefreshContent();
    }

    public override bool RefreshContent()
    {
        // Returns false and leaves the rows untouched when no refresh was requested.
        if (!_needRefresh)
        {
            return false;
        }
        
        Clear();
        foreach (TaskModel sequenceData in TaskModel.GetSequences(true))
        {
            GameObject g = Instantiate(PanelSequenceRowPrefab, Vector3.zero, Quaternion.identity, Content);
            UIPanelTaskSequenceRow uIPanelSequenceRow = g.GetComponent<UIPanelTaskSequenceRow>();
            _sequenceRows.Add(g);
            uIPanelSequenceRow.Initialize(sequenceData);
        }

        _needRefresh = false;
        return true;
    }

    public void EditSequence(int sequenceId)
    {
        // The edit panel loads the stored symbols and model for this id before it is shown.
        PanelSequenceInit.GetComponent<UIPanelTask>().Initialize(sequenceId);
        Injector.Resolve<UIState>().ShowPanelEditTask();
    }

    public override void DeleteSequence(int sequenceId)
    {
        // The sequence is read before deletion so that its sound name is still known when the file
        // is removed.
        TaskModel sq = TaskModel.GetSequence(sequenceId);

        int counter = 0;
        foreach (GameObject g in _sequenceRows)
        {
            UIPanelTaskSequenceRow row = g.GetComponent<UIPanelTaskSequenceRow>();
            if (row.GetId() == sequenceId)
            {
                // The model is deleted only when a row with this id is shown. The loop breaks
                // right after removing from _sequenceRows, so iteration never continues over the
                // changed list.
                GameObject.Destroy(_sequenceRows[counter]);
                _sequenceRows.RemoveAt(counter);
                TaskModel.Delete(sequenceId);
                break;
            }
            counter++;
        }

        if (sq != null && !string.IsNullOrWhiteSpace(sq.Sound)) { 
            string fileAudio = System.IO.Path.Combine(Application.persistentDataPath, "custom", "Audio", "Task", sq.Sound + ".wav");
            if (System.IO.File.Exists(fileAudio))
            {
                System.IO.File.Delete(fileAudio);
            }
        }

        if (myTasks != null)
        {
            IRefreshable refreshable = myTasks.GetComponent<IRefreshable>();
            if (refreshable != null)
            {
                refreshable.SetNeedRefresh();
            }
        }
    }
}
