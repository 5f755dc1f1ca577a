/*
 * Fits a UI panel to the screen's safe area: Awake applies Screen.safeArea once, and while enabled
 * the panel follows SafeAreaDetection.OnSafeAreaChanged.
 */
using UnityEngine;

public class SafeAreaPanel : MonoBehaviour {

    private RectTransform _rectTransform;

    void Awake() {
        _rectTransform = GetComponent<RectTransform>();
        RefreshPanel(Screen.safeArea);   
    }

    void OnEnable() {
        SafeAreaDetection.OnSafeAreaChanged += RefreshPanel;
    }

    void OnDisable() {
        SafeAreaDetection.OnSafeAreaChanged -= RefreshPanel;
    }

    /// <summary>
    /// Pixel rect becomes normalized anchors. Example: on a 1000x2000 screen, safe area at (0,100)
    /// with size 1000x1800 gives anchorMin (0,0.05) and anchorMax (1,0.95).
    /// </summary>
    void RefreshPanel(Rect safeArea) {
        Vector2 anchorMin = safeArea.position;
        Vector2 anchorMax = safeArea.position + safeArea.size;
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        _rectTransform.anchorMin = anchorMin;
        _rectTransform.anchorMax = anchorMax;
    }

}
