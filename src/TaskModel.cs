/*
 * Represents a task as a SequenceModel kept in App.Tasks. Its sequence string is a comma-separated
 * list of symbol ids, and each id can be followed by "|check" once done. The static methods wrap
 * App's task storage. IsChecked, StoreChecked and getTaskSymbols read and rewrite that string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Model.Symbol;

[Serializable]
public class TaskModel : SequenceModel
{
    private static App _app;

    /// <summary>
    /// The new id is the largest existing task id plus one, so with a largest id of 7 the new task
    /// gets 8. The id is returned to the caller.
    /// </summary>
    public static int AddSequence(string sequenceCSV, string sound)
    {
        TaskModel model = new TaskModel();

        model.id = _getApp().GetTaskMaxId() + 1;
        model.sequence = sequenceCSV;
        model.Sound = sound;

        _getApp().AddTask(model, true);
        return model.id;
    }

    public static List<TaskModel> GetSequences(bool reverseOrder = false)
    {
        // Unreversed, this returns App's own list, so changes to it change App. Reversed, it
        // returns a new copy.
        return reverseOrder ? Enumerable.Reverse(_getApp().Tasks).ToList() : _getApp().Tasks;
    }

    /// <summary>
    /// Returns the done state of the entry at index. Any index outside the list gives false.
    /// </summary>
    public bool IsChecked(int index)
    {
        string[] sequenceChecked = sequence.Split(',');
        for (int i = 0; i < sequenceChecked.Length; i++)
        {
            if (index == i)
            {
                return TaskSymbol.IsDone(sequenceChecked[i]);
            }
        }

        return false;

    }

    /// <summary>
    /// Starts from the copy stored in App under this id, not this instance's string. It replaces
    /// only the entry at index and keeps the rest, then stores the result through UpdateTask. For
    /// example, "a,b|check" at index 0 with done symbol x gives "x|check,b|check". An index out of
    /// range rewrites the string unchanged.
    /// </summary>
    public void StoreChecked(TaskSymbol symbol, int index)
    {
        sequence = GetSequence(id).sequence;

        string[] sequenceChecked = sequence.Split(',');
        StringBuilder sbSequence = new StringBuilder();
        string seperator = "";

        for (int i = 0; i < sequenceChecked.Length; i++)
        {

            if (i == index)
            {
                sbSequence.Append(seperator + concatSymbol(symbol));
            }
            else
            {
                sbSequence.Append(seperator + sequenceChecked[i]);
            }

            seperator = ",";
        };

        UpdateTask(sbSequence.ToString(), Sound, id);
    }

    /// <summary>
    /// Produces the symbol id alone, or the id followed by "|check" when done.
    /// </summary>
    protected string concatSymbol(TaskSymbol symbol)
    {
        StringBuilder sBuild = new StringBuilder(symbol.Id);

        if (symbol.isDone == true)
        {
            sBuild.Append("|").Append("check");
        }

        return sBuild.ToString();
    }

    /// <summary>
    /// The first part of each entry is looked up as a symbol id, and any later part equal to
    /// "check" marks the symbol done. For example, "s1|check,s2" yields two symbols, the first one
    /// done.
    /// </summary>
    public static TaskSymbol[] getTaskSymbols(int TaskId)
    {
        TaskModel task = TaskModel.GetSequence(TaskId);
        App app = Injector.Resolve<App>();

        string[] sequence = task.sequence.Split(',');
        TaskSymbol[] taskSymbols = new TaskSymbol[sequence.Length];
        int j = 0;
        foreach (string item in sequence)
        {
            string[] subSymbol = item.Split('|');

            TaskSymbol newTaskSymbol = new TaskSymbol(app.GetSymbolById(subSymbol[0]));
            foreach (string s in subSymbol)
            {
                if (s == "check") newTaskSymbol.isDone = true;
            }

            taskSymbols[j++] = newTaskSymbol;
        };

        return taskSymbols;
    }

    public static TaskModel GetSequence(int taskId)
    {
        return _getApp().GetTaskById(taskId);
    }

    public static void UpdateTask(string sequenceCSV, string sound, int taskId)
    {
        _getApp().UpdateTask(taskId, sequenceCSV, sound);
    }

    public static void Delete(int sequenceId)
    {
        _getApp().DeleteTask(sequenceId);
    }
}
