using UnityEngine;

public class UIPlatformPanel : MonoBehaviour, IConditionalPanel
{
    public bool ToggleActiveOnAwake;

    public bool PlatformWindows;
    public bool PlatformOSX;
    public bool PlatformAndroid;
    public bool PlatformIOS;

    /// <summary>
    /// With ToggleActiveOnAwake false, the panel is always hidden, whatever the platform flags say.
    /// </summary>
    public void Awake()
    {
        if (ToggleActiveOnAwake && ShouldBeVisible())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The flag of the platform the app runs on decides; an editor counts as its system's player.
    /// </summary>
    public bool ShouldBeVisible()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer: case RuntimePlatform.WindowsEditor: return PlatformWindows;
            case RuntimePlatform.OSXPlayer: case RuntimePlatform.OSXEditor: return PlatformOSX;
            case RuntimePlatform.Android: return PlatformAndroid;
            case RuntimePlatform.IPhonePlayer: return PlatformIOS;
        }
        return false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
