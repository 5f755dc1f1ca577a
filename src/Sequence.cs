/*
 * SequenceModel stores a sequence as comma-separated symbol ids, each optionally followed by
 * "|and", plus a sound. All storage lives in App, whose add, update and delete calls also save the
 * configuration. getSequenceSymbols parses the string back into SequenceSymbol objects built from
 * the stored symbols, and concatSymbol writes one entry in the same form. SequenceSymbol is a
 * BaseSymbol with the extra hasAnd flag.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class SequenceModel : IConfigurable
{
    public int id;
    public string sequence;
    public string Sound;

    private static App _app;

    /// <summary>
    /// The new id is App's max plus one, for example 1000001 when no sequence exists; the model is
    /// saved before the id is returned.
    /// </summary>
    public static int AddSequence(string sequenceCSV, string sound)
    {
        SequenceModel model = new SequenceModel();

        model.id = _getApp().GetSequenceMaxId() + 1;
        model.sequence = sequenceCSV;
        model.Sound = sound;

        _getApp().AddSequence(model);

        return model.id;
    }

    public static void UpdateSequence(string sequenceCSV, string sound, int sequenceId)
    {
        _getApp().UpdateSequence(sequenceId, sequenceCSV, sound);
    }

    public static SequenceModel GetSequence(int SequenceId)
    {
        return _getApp().GetSequenceById(SequenceId);
    }

    /// <summary>
    /// Entries whose symbol is missing are logged and skipped without advancing index, so nulls
    /// collect at the end: "A,X,B" with X unknown gives [A, B, null]. Only the "and" flag is read
    /// from the '|' parts.
    /// </summary>
    public static SequenceSymbol[] getSequenceSymbols(int SequenceId)
    {
        SequenceModel sequence = GetSequence(SequenceId);
        if (sequence == null)
        {
            UnityEngine.Debug.LogError("Cant find sequenceModel for sequenceId:" + SequenceId);
            return new SequenceSymbol[0];
        }

        string[] symbolIds = sequence.sequence.Split(',');
        SequenceSymbol[] symbols = new SequenceSymbol[symbolIds.Length];

        int index = 0;
        foreach (string symbolCsv in symbolIds)
        {
            string[] csvArray = symbolCsv.Split('|');
            Model.Symbol.BaseSymbol storedSymbol = _getApp().GetSymbolById(csvArray[0]);
            if (storedSymbol == null)
            {
                UnityEngine.Debug.LogError("Cant find sequenceSymbol for symbolId:" + csvArray[0]);
            }
            else
            {
                SequenceSymbol symbol = new SequenceSymbol(storedSymbol);

                foreach (string data in csvArray)
                {
                    if (data == "and")
                    {
                        symbol.hasAnd = true;
                    }
                }

                symbols[index++] = symbol;
            }
        }

        return symbols;
    }

    /// <summary>
    /// Writes the entry form getSequenceSymbols reads: the id, plus "|and" when hasAnd is set.
    /// </summary>
    protected string concatSymbol(SequenceSymbol symbol)
    {
        System.Text.StringBuilder mySb = new System.Text.StringBuilder(symbol.Id);
        if (symbol.hasAnd == true)
        {
            mySb.Append("|").Append("and");
        }

        return mySb.ToString();
    }

    /// <summary>
    /// Logs and returns null when the id is unknown.
    /// </summary>
    public static string GetSequenceSound(int sequenceId)
    {
        SequenceModel sequence = GetSequence(sequenceId);
        if (sequence == null)
        {
            UnityEngine.Debug.LogError("Cant find sequenceModel for sequenceId:" + sequenceId);
            return null;
        }

        return sequence.Sound;
    }

    /// <summary>
    /// The reversed form is a new list; otherwise the live App list is returned, so changing it
    /// changes the stored sequences.
    /// </summary>
    public static List<SequenceModel> GetSequences(bool reverseOrder = false)
    {
        return reverseOrder ? Enumerable.Reverse(_getApp().Sequences).ToList() : _getApp().Sequences;
    }

    public static void Delete(int sequenceId)
    {
        _getApp().DeleteSequence(sequenceId);
    }


    protected static int GetMaxId()
    {
        return _getApp().GetSequenceMaxId();
    }

    public override string ToString()
    {
        return "id:" + id + " | sequence:" + sequence + " | sound:" + Sound;
    }


    public string GetId()
    {
        return id + "";
    }

    public Dictionary<string, object> GetConfiguration()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("sequence", sequence);
        data.Add("sound", Sound);
        return data;
    }

    /// <summary>
    /// Reads the keys GetConfiguration writes, "sequence" and "sound"; the lookup is case-sensitive.
    /// </summary>
    public void OverwriteConfiguration(Dictionary<string, object> collection)
    {
        sequence = collection["sequence"].ToString();
        Sound = collection["sound"].ToString();
    }

    /// <summary>
    /// Caches App in its own static field, separate from Category's.
    /// </summary>
    protected static App _getApp()
    {
        _app = _app ?? Injector.Resolve<App>();
        return _app;
    }
}

public class SequenceSymbol : Model.Symbol.BaseSymbol
{
    public bool hasAnd;

    public SequenceSymbol()
    {
    }

    /// <summary>
    /// Starts from the stored symbol's data via CopyFrom; hasAnd stays false until set.
    /// </summary>
    public SequenceSymbol(Model.Symbol.BaseSymbol symbol)
    {
        CopyFrom(symbol);
    }
}
