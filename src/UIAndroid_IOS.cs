using UnityEngine;

// Component to be used to mark panels intended for Android and iOS only.
// The panel visibility is controlled in Awake() method, which is called even for disabled panels.
public class UIAndroid_IOS : MonoBehaviour, IConditionalPanel
{
    public void Awake()
    {
        if (ShouldBeVisible())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True on Android and iOS only, so Awake hides this panel elsewhere.
    /// </summary>
    public bool ShouldBeVisible()
    {
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
