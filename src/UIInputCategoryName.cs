/*
 * Binds an input field to a category name: Initialize fills the field, and ending an edit writes
 * the text back and saves the user configuration.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInputCategoryName : MonoBehaviour
{
    public InputField Input;
    Category _category;
    ConfigurationService _configurationService;

    public void Initialize(Category category)
    {
        _category = category;
        _configurationService = Injector.Resolve<ConfigurationService>();
        Input.text = _category.Name;
    }
    public void OnEndEdit(string text)
    {
        _category.Name = Input.text;
        _configurationService.SaveUserConfigurationToFile();
    }
}
