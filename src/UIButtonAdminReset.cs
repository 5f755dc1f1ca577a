using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents Reset Symbols Button
/// </summary>
public class UIButtonAdminReset : MonoBehaviour
{
    /// <summary>
    /// Called on instance awake
    /// </summary>
    public void Awake()
    {
        // The progress texts stay hidden until an operation starts.
        foreach (var text in GetComponentsInChildren<Text>())
        {
            if (text.name == "Progress" || text.name == "PercentSymbol")
            {
                text.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called on each frame update.
    /// </summary>
    public void Update()
    {

    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        // The coroutine runs on this button, so deactivating it stops the reset.
        StartCoroutine(Injector.Resolve<ConfigurationService>().ResetConfiguration(_getProgressText()));
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void UpdateData()
    {
        // The coroutine runs on this button, so deactivating it stops the update.
        StartCoroutine(Injector.Resolve<ConfigurationService>().UpdateConfigurationFromWeb(_getProgressText()));
    }

    private Text _getProgressText()
    {
        Text progressText = null;
        // Passing true also finds the texts hidden in Awake; returns null if no child is named
        // "Progress".
        foreach (var text in GetComponentsInChildren<Text>(true))
        {
            if (text.name == "Progress")
            {
                text.gameObject.SetActive(true);
                text.text = "0";
                progressText = text;
            }
            else if (text.name == "PercentSymbol")
            {
                text.gameObject.SetActive(true);
            }
        }

        return progressText;
    }
}
