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
    /// Only PlatformWindows is read when deciding visibility.
    /// </summary>
    public bool ShouldBeVisible()
    {
        if (PlatformWindows)
            return true;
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
