using UnityEngine;

/// <summary>
/// Represents the Save Configuration test button
/// </summary>
public class UIButtonAdminTestSaveConfiguration : MonoBehaviour
{
    /// <summary>
    /// Called on instance start.
    /// </summary>
    public void Start()
    {

    }

    /// <summary>
    /// Handles the click
    /// </summary>
    public void OnClick()
    {
        // Resolved on each click.
        Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
    }
}
