/*
 * Holds translation rows by key and returns the Slovak or English text for the App's current
 * language. One of the Load methods must run first, because they also set _app, which Translate
 * and ChangeLanguage read. A later load overwrites rows with the same Id, so downloaded assets can
 * override the bundled table.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationService
{
    public Dictionary<string, Locale> _locales = new Dictionary<string, Locale>();

    App _app;

    public void LoadLocale()
    {
        _app = Injector.Resolve<App>();
        foreach (Locale locale in CSVReader.Read<Locale>("Configs/Locale"))
        {
            _locales[locale.Id] = locale;
        }
    }

    public void LoadDownloadedAssetsLocale()
    {
        _app = Injector.Resolve<App>();
        foreach (Locale locale in CSVReader.ReadStr<Locale>(File.ReadAllText(Application.persistentDataPath + "/assets/Configs/Locale.json")))
        {
            _locales[locale.Id] = locale;
        }
    }

    public string Translate(string key)
    {
        // A missing key, or a language other than SK or EN, falls through to a warning. It then
        // returns the key in angle brackets, so the gap shows in the UI.
        if (_locales.ContainsKey(key))
        {
            if (_app.Language == Language.SK)
            {
                return _locales[key].SK;
            }
            else if (_app.Language == Language.EN)
            {
                return _locales[key].EN;
            }
        }

        Debug.LogWarning("Unknown localization: '" + key + "'");
        return "<" + key + ">";
    }

    public string TranslateTo(string key, Language language)
    {
        if (_locales.ContainsKey(key))
        {
            if (language == Language.SK)
            {
                return _locales[key].SK;
            }
            else if (language == Language.EN)
            {
                return _locales[key].EN;
            }
        }

        Debug.LogWarning("Unknown localization: '" + key + "'");
        return "<" + key + ">";
    }

    /// <summary>
    /// The App's language is changed before the loops, so Translate yields the new language while
    /// TranslateTo still reads the old one.
    /// </summary>
    public void ChangeLanguage(Language language)
    {
        Language oldLanguage = _app.Language;
        _app.ChangeLanguage(language);
        foreach (var category in _app.Categories)
        {
            // A name is replaced only while it still equals the old-language text of its key.
            // Names the user has edited therefore keep their custom text.
            if (category.Name == TranslateTo(category.Locale, oldLanguage))
            {
                category.Name = Translate(category.Locale);
            }
        }
        foreach (var symbol in _app.Symbols)
        {
            if (symbol.Name == TranslateTo(symbol.Locale, oldLanguage))
            {
                symbol.Name = Translate(symbol.Locale);
            }
        }
        // The renamed categories and symbols are written to the user configuration file.
        var confService = Injector.Resolve<ConfigurationService>();
        confService.SaveUserConfigurationToFile();
    }
}
