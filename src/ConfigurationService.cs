/*
 * Builds, saves and reloads the user's configuration in the shared App object, with config.json in
 * the persistent data folder as the stored copy. Offline, LoadConfiguration replays config.json
 * into App if it exists, and otherwise writes defaults built from the bundled Configs CSVs.
 * Online, ResetConfiguration and UpdateConfigurationFromWeb download an asset archive and unpack
 * it, rebuild categories and symbols from the unpacked files, save, reset audio and refresh the
 * UI. A Text passed through these coroutines carries a whole-number percentage that later steps
 * both read and overwrite. ResetConfigurationOffline and the defaults path use the _app and
 * _localizationService fields, so LoadConfiguration has to run before them.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;
using Model.Symbol;
using Model.Situation;

public class ConfigurationService
{
    private App _app;
    LocalizationService _localizationService;


    /// <summary>
    /// Read once, when the class is first used. An unset variable falls back to the built-in
    /// archive address.
    /// </summary>
    private static string _assetsUri = System.Environment.GetEnvironmentVariable("APP_ASSETS_URL") ?? "https://app-assets.example/assets.zip";
    /// <summary>
    /// Static, so the count is shared by every instance.
    /// </summary>
    private static int _instanceCounter = 0;
    public ConfigurationService()
    {
        _instanceCounter++;
    }

    /// <summary>
    /// Resolves both services before any load, because the default path needs the localization
    /// service as well as App.
    /// </summary>
    public void LoadConfiguration()
    {
        _app = Injector.Resolve<App>();
        _localizationService = Injector.Resolve<LocalizationService>();
        string filePath = Path.Combine(Application.persistentDataPath, "config.json");

        if (File.Exists(filePath))
        {
            Debug.Log("loading configuration");
            string dataAsJson = File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            LoadUserConfigurationOffline(dataAsJson);
        } else
        {
            Debug.Log("reseting configuration");
            ResetConfigurationOffline();
        }
    }

    /// <summary>
    /// Any version difference throws the file away and replaces it with defaults. On a match, every
    /// list in App is cleared before refilling, so nothing from the previous state is kept. Only
    /// App is resolved here, so the defaults path depends on _localizationService already being
    /// set.
    /// </summary>
    public void LoadUserConfigurationOffline(string json)
    {
        _app = Injector.Resolve<App>();
        UserConfig config = JsonUtility.FromJson<UserConfig>(json);

        // For example, a file saved under one app version and read under another takes the
        // defaults branch and overwrites config.json.
        if (config.Version != _app.Version)
        {
            LoadDefaultConfiguration();
            SaveUserConfigurationToFileOffline();
        }
        else
        {
            _app.ChangeLanguage(config.Language);

            _app.Categories.Clear();
            foreach (Category category in config.Categories)
            {
                _app.AddCategory(category);
            }

            _app.Symbols.Clear();
            foreach (BaseSymbol symbol in config.Symbols)
            {
                _app.AddSymbol(symbol);
            }

            // Runs only after every category and symbol has been added, so each category
            // initialises against the complete set.
            foreach (Category category in _app.Categories)
            {
                category.InitSymbolsFromMap();
            }

            _app.Sequences.Clear();
            if (config.Sequences != null)
            {
                foreach (SequenceModel sequence in config.Sequences)
                {
                    _app.AddSequence(sequence, false);
                }
            }

            _app.Tasks.Clear();
            if (config.Tasks != null)
            {
                foreach (TaskModel task in config.Tasks)
                {
                    _app.AddTask(task, false);
                }
            }

            _app.IsAudioMute = config.IsAudioMute;

            _app.Emotions.Clear();
            if (config.Emotions != null)
            {
                foreach (Model.Emotion.Basic emotion in config.Emotions)
                {
                    _app.Emotions.Add(emotion);
                }
            }
            else
            {
                Debug.Log("no emotions found in config");
            }

            _app.ActiveEmotions.Clear();
            if (config.ActiveEmotions != null)
            {
                foreach (Model.Emotion.Type ae in config.ActiveEmotions)
                {
                    _app.ActiveEmotions.Add(ae);
                }
            }
            else
            {
                // A file with no ActiveEmotions array makes every value of the emotion enum
                // active.
                foreach (Model.Emotion.Type ae in System.Enum.GetValues(typeof(Model.Emotion.Type)))
                {
                    _app.ActiveEmotions.Add(ae);
                }
            }

            _app.Gender = config.Gender;
            // Zero, which is also what a missing field gives, counts as unset and becomes level 1.
            // A stored 4 stays 4.
            _app.EmotionsGameLevel = config.EmotionsGameLevel == 0 ? 1 : config.EmotionsGameLevel;
            _app.EmotionsGameLotoLevel = config.EmotionsGameLotoLevel == 0 ? 1 : config.EmotionsGameLotoLevel;
            _app.EmotionsGamePexesoLevel = config.EmotionsGamePexesoLevel == 0 ? 1 : config.EmotionsGamePexesoLevel;
            _app.EmotionsGameOneInRowLevel = config.EmotionsGameOneInRowLevel == 0 ? 1 : config.EmotionsGameOneInRowLevel;
            // For the two max levels, unset zero becomes -1 rather than 1.
            _app.EmotionsGamePexesoMaxLevel = config.EmotionsGamePexesoMaxLevel == 0 ? -1 : config.EmotionsGamePexesoMaxLevel;
            _app.EmotionsGameLotoMaxLevel = config.EmotionsGameLotoMaxLevel == 0 ? -1 : config.EmotionsGameLotoMaxLevel;
            // A file without it gets UserConfig's 3; 0 is a limit the admin can choose.
            _app.EmotionsGameLotoMaxLevelError = config.EmotionsGameLotoMaxLevelError;

            _app.SituationsGameOneInRowLevel = config.SituationsGameOneInRowLevel == 0 ? 1 : config.SituationsGameOneInRowLevel;

            _app.ActiveSituations.Clear();
            if (config.ActiveSituations != null)
            {
                foreach (string situation in config.ActiveSituations)
                {
                    _app.ActiveSituations.Add(situation);
                }
            }

            _app.OrderedSituations.Clear();
            if (config.OrderedSituations != null)
            {
                foreach (string situation in config.OrderedSituations)
                {
                    _app.OrderedSituations.Add(situation);
                }
            }

            _app.SituationsEmotion.Clear();
            if (config.SituationsEmotion != null)
            {
                // Each stored pair is applied through SetSituationEmotion instead of being added
                // to the collection directly.
                foreach (SituationEmotion situationEmotion in config.SituationsEmotion)
                {
                    _app.SetSituationEmotion(situationEmotion.Situation, situationEmotion.Emotion);
                }
            }

            Debug.Log("situation emotions count: " + _app.SituationsEmotion.Count);
        }
    }

    /// <summary>
    /// Saves before refreshing the UI, so the refresh runs after config.json already holds the
    /// defaults.
    /// </summary>
    public void ResetConfigurationOffline()
    {
        LoadDefaultConfiguration();
        SaveUserConfigurationToFileOffline();
        AudioUtil.ResetAudioSettings();
        Injector.Resolve<UIGlobal>().RefreshAllOffline();
    }

    /// <summary>
    /// ClearAll empties App first. Each name is then translated from the row's Locale key in the
    /// current language.
    /// </summary>
    private void LoadDefaultConfiguration()
    {
        _app.ClearAll();

        foreach (Category category in CSVReader.Read<Category>("Configs/Categories"))
        {
            category.Name = _localizationService.Translate(category.Locale);
            _app.AddCategory(category);
        }

        foreach (BaseSymbol symbol in CSVReader.Read<BaseSymbol>("Configs/Symbols"))
        {
            symbol.Name = _localizationService.Translate(symbol.Locale);
            _app.AddSymbol(symbol);
        }
    }

    /// <summary>
    /// Reloads the locale from the downloaded assets before translating, so names come from the new
    /// files. It reads the JSON files under assets/Configs that DownloadAssets extracted, and
    /// yields a frame after each stage so the progress text (30, 40, 90) can redraw.
    /// </summary>
    private IEnumerator LoadDownloadedAssetsConfiguration(Text progressText)
    {
        _app.ClearAll();
        if(progressText != null) progressText.text = "30";

        _localizationService = Injector.Resolve<LocalizationService>();
        _localizationService.LoadDownloadedAssetsLocale();

        foreach (Category category in CSVReader.ReadStr<Category>(File.ReadAllText(Application.persistentDataPath + "/assets/Configs/Categories.json")))
        {
            category.Name = _localizationService.Translate(category.Locale);
            _app.AddCategory(category);
        }

        if (progressText != null) progressText.text = "40";
        yield return null;

        foreach (BaseSymbol symbol in CSVReader.ReadStr<BaseSymbol>(File.ReadAllText(Application.persistentDataPath + "/assets/Configs/Symbols.json")))
        {
            symbol.Name = _localizationService.Translate(symbol.Locale);
            _app.AddSymbol(symbol);
        }

        if (progressText != null) progressText.text = "90";
        yield return null;
    }

    public string GetUserConfiguration()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "config.json");
        // File.ReadAllText throws when config.json does not exist.
        return File.ReadAllText(filePath);
    }

    public IEnumerator ResetConfiguration(Text progressText = null)
    {
        // Unlike UpdateConfigurationFromWeb, this also deletes the custom folder before
        // downloading.
        string assetPath = Path.Combine(Application.persistentDataPath, "custom");
        if (Directory.Exists(assetPath)) Directory.Delete(assetPath, true);

        yield return LoadWebConfiguration(progressText);

        // SaveUserConfigurationToFile writes the file at the moment it is called and returns null,
        // so this yield only waits a frame.
        yield return SaveUserConfigurationToFile();
        AudioUtil.ResetAudioSettings();

        if (progressText != null) progressText.text = "95";
        yield return Injector.Resolve<UIGlobal>().RefreshAll();

        if (progressText != null) progressText.text = "100";
    }

    public IEnumerator LoadWebConfiguration(Text progressText = null)
    {
        yield return DownloadAssets(progressText);
    }

    public IEnumerator UpdateConfigurationFromWeb(Text progressText = null)
    {
        yield return LoadWebConfiguration(progressText);

        yield return SaveUserConfigurationToFile();
        AudioUtil.ResetAudioSettings();

        if (progressText != null) progressText.text = "95";
        yield return Injector.Resolve<UIGlobal>().RefreshAll();

        if (progressText != null) progressText.text = "100";
    }

    /// <summary>
    /// Download progress is mapped onto a 20-point slice starting at the current progress value.
    /// For example, a start of 0 and downloadProgress of 0.5 shows 10. The start is read with
    /// Int32.Parse, so progressText must hold a whole number or this throws.
    /// </summary>
    protected IEnumerator DownloadAssets(Text progressText)
    {
        int slice = 20;
        int start = 0;
        if (progressText != null) start = System.Int32.Parse(progressText.text);

        var wfs = new WaitForSeconds(0.1f);

        using (UnityWebRequest webRequest = UnityWebRequest.Get(_assetsUri))
        {
            // The request is not yielded on. The loop polls isDone every 0.1 seconds to update the
            // progress text.
            webRequest.SendWebRequest();

            while (!webRequest.isDone)
            {
                if (progressText != null) progressText.text = ((int)(start + webRequest.downloadProgress * slice)).ToString();
                yield return wfs;
            }

            // Network and HTTP errors leave the old archive and assets folder as they were.
            if (!webRequest.isNetworkError && !webRequest.isHttpError)
            {
                string zipFile = Path.Combine(Application.persistentDataPath, "assets.zip");
                File.WriteAllBytes(zipFile, webRequest.downloadHandler.data);

                if (progressText != null) progressText.text = "23";
                yield return null;

                string assetPath = Path.Combine(Application.persistentDataPath, "assets");
                // The old assets folder is deleted before extraction so files missing from the new
                // archive do not linger.
                if (Directory.Exists(assetPath)) Directory.Delete(assetPath, true);

                if (progressText != null) progressText.text = "25";
                yield return null;

                int[] decompressedLength = new int[1];
                // Extracts into the persistent data root, and LoadDownloadedAssetsConfiguration
                // then reads assets/Configs under it, so the archive has to contain that folder.
                // Only a return of 1 leads to the reload; any other result leaves App unchanged.
                int ret = lzip.decompress_File(zipFile, Application.persistentDataPath, decompressedLength, null, null, null);

                if (progressText != null) progressText.text = "27";

                if (ret == 1)
                {
                    yield return LoadDownloadedAssetsConfiguration(progressText);
                }
            }
        }
    }

    public void SaveUserConfigurationToFileOffline()
    {
        Debug.Log("saving config!");
        Debug.Log("situation emotions count: " + _app.SituationsEmotion.Count);

        string filePath = Path.Combine(Application.persistentDataPath, "config.json");

        // App is written directly and read back later as a UserConfig, so the two must share field
        // names for values to round-trip.
        string json = JsonUtility.ToJson(_app);
        File.WriteAllText(filePath, json);
    }

    /// <summary>
    /// Not an iterator: the save happens when this is called, and callers get null to yield on.
    /// </summary>
    public IEnumerator SaveUserConfigurationToFile()
    {
        SaveUserConfigurationToFileOffline();

        return null;
    }
}
