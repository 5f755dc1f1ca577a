using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Text component is required, so GetComponent in Start always finds it.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    /** Localization ID must match that in localization files */
    public string LocaleId;

    private LocalizationService _localizationService;
    private Text _text;

    /** Initialization */
    private void Start()
    {
        _localizationService = Injector.Resolve<LocalizationService>();

        _text = GetComponent<Text>();

        UpdateText();
    }

    /// <summary>
    /// OnEnable also runs before the first Start, when the service is still null, so the guard
    /// below skips it; later re-enables re-translate the text.
    /// </summary>
    private void OnEnable()
    {
        UpdateText();
    }

    /** Translate the current locale ID and update the text */
    private void UpdateText()
    {
        if (_text != null && _localizationService != null)
        {
            _text.text = _localizationService.Translate(this.LocaleId);
        }
    }
}
