using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents Select Category button
/// </summary>
public class UIButtonAdminSelectCategory : MonoBehaviour
{
    public Text Text;

    private Category _category;
    private Action<Category> _callback;

    /// <summary>
    /// Initializes the button with the category
    /// </summary>
    public void Initialize(Category category, Action<Category> callback)
    {
        _category = category;
        _callback = callback;
        UpdateText();
    }

    /// <summary>
    /// Handles OnCLick event.
    /// </summary>
    public void OnClick()
    {
        Injector.Resolve<UIModalAdminSelectCategory>().Open(OnCategorySelected);
    }

    private void OnCategorySelected(Category newCategory)
    {
        _category = newCategory;
        UpdateText();
        // The label updates before the caller is notified of the new category.
        _callback(newCategory);
    }

    private void UpdateText()
    {
        // Custom categories show their own name; built-in ones translate their locale key.
        Text.text = _category.IsCustom ? _category.Name : Injector.Resolve<LocalizationService>().Translate(_category.Locale);
    }
}
