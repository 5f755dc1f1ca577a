using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents Admin Language button
/// </summary>
public class UIButtonAdminLanguage : MonoBehaviour
{
    public Text Text;

    private LocalizationService _localizationService;
    private UIAuthManager _uiAuthManager;
    private Language _language;

    /// <summary>
    /// Initializes the button with the language
    /// </summary>
    public void Initialize(Language language)
    {
        _localizationService = Injector.Resolve<LocalizationService>();
        _uiAuthManager = Injector.Resolve<UIAuthManager>();
        _language = language;
        // The lower-cased enum name is the translation key, so each language needs a matching key.
        Text.text = _localizationService.Translate(language.ToString().ToLower());
    }

    /// <summary>
    /// Handles OnCLick event.
    /// </summary>
    public void OnClick()
    {
        // The language changes before the default panel reopens, so it is shown in the new
        // language.
        _localizationService.ChangeLanguage(_language);
        _uiAuthManager.OpenAuthPanel();
    }
}
