/*
 * Polls Screen.safeArea every frame and raises the static OnSafeAreaChanged event whenever it
 * differs from the last value; Awake records the starting area without raising the event.
 */
using UnityEngine;

public class SafeAreaDetection : MonoBehaviour
{

    public delegate void SafeAreaChanged(Rect safeArea);
    public static event SafeAreaChanged OnSafeAreaChanged;

    private Rect _safeArea;

    void Awake()
    {
        _safeArea = Screen.safeArea;
    }

    void Update()
    {
        if(_safeArea != Screen.safeArea)
        {
            _safeArea = Screen.safeArea;
            if (OnSafeAreaChanged != null) OnSafeAreaChanged(_safeArea);
        }
    }
}
