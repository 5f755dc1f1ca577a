/*
 * Binds a text field to a symbol's name. Initialize copies the name into the field, and each end
 * of editing writes the field text back to the symbol and saves the user configuration to file.
 */
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

public class UIInputSymbolName : MonoBehaviour
{
    public InputField Input;

    private BaseSymbol _symbol;
    private ConfigurationService _configurationService;

    public void Initialize(BaseSymbol symbol)
    {
        _symbol = symbol;
        _configurationService = Injector.Resolve<ConfigurationService>();
        Input.text = _symbol.Name;
    }

    public void OnEndEdit(string text)
    {
        _symbol.Name = Input.text;
        _configurationService.SaveUserConfigurationToFile();
    }
}
