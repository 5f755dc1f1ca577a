using System;
using UnityEngine;

/// <summary>
/// Represents a button that allows to change the color variant of a symbol
/// </summary>
public class UIButtonColorVariant : MonoBehaviour
{
    private IDrawable _drawing;
    private int _layerId;
    private string _hexColor;
    private Action _onDrawCallback;
    private ConfigurationService _configurationService;

    /// <summary>
    /// Initializes the drawing symbol
    /// </summary>
    public void Initialize(IDrawable drawing, int layerId, string hexColor, Action onDrawCallback)
    {
        _drawing = drawing;
        _layerId = layerId;
        _hexColor = hexColor;
        _onDrawCallback = onDrawCallback;
        _configurationService = Injector.Resolve<ConfigurationService>();
    }

    /// <summary>
    /// Handles OnClick Event
    /// </summary>
    public void OnClick()
    {
        // The colour is applied, the drawing is redrawn, and the configuration is saved, so the
        // choice persists.
        _drawing.SetLayerColor(_layerId, _hexColor);
        _onDrawCallback.Invoke();
        _configurationService.SaveUserConfigurationToFile();
    }
}
