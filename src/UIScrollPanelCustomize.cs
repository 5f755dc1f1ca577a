/*
 * Every frame, finds the active ScrollRect components in the scene and sets their scroll
 * sensitivity to 75, so scroll views that appear later also receive that value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScrollPanelCustomize : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        ScrollRect[] scrollRects = GameObject.FindObjectsOfType<ScrollRect>();
        foreach (ScrollRect s in scrollRects)
        {
            s.scrollSensitivity = 75;
        }
    }
}
