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
    /// Returns false unconditionally, so Awake always hides this panel.
    /// </summary>
    public bool ShouldBeVisible()
    {
        return false;
    }
}
