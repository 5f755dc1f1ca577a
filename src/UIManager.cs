/*
 * Root UI controller. It registers with the Injector, drives panel transitions by setting Animator
 * triggers, and polls the screen size once a second. When the size differs, it broadcasts
 * OnScreenSizeChanged to itself and all of its children.
 */
using System.Collections;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public Animator Animator;
    private UIPanelCategories _uiPanelCategories;
    private UIPanelSymbols _uiPanelSymbols;
    private float _lastScreenWidth;
    private float _lastScreenHeight;
    private WaitForSeconds _waitFor1Second;
    void Awake()
    {
        Injector.Bind(this);
        _waitFor1Second = new WaitForSeconds(1f);
        StartCoroutine(ScreenSizeWatcher());
    }
    void Start()
    {

    }

    public void OpenAdmin()
    {
        Animator.SetTrigger("OpenAdmin");
    }

    public void OpenAuth()
    {
        Animator.SetTrigger("OpenAuth");
    }

    public void CloseAdmin()
    {
        Animator.SetTrigger("CloseAdmin");
    }

    public void CloseAuth()
    {
        Animator.SetTrigger("CloseAuth");
    }

    /// <summary>
    /// Compares the size read before a one-second wait with the size after it, then starts a fresh
    /// copy of itself to keep polling.
    /// </summary>
    IEnumerator ScreenSizeWatcher()
    {
        _lastScreenWidth = Screen.width;
        _lastScreenHeight = Screen.height;
        yield return _waitFor1Second;
        if (_lastScreenWidth != Screen.width || _lastScreenHeight != Screen.height)
        {
            BroadcastMessage("OnScreenSizeChanged", "ou yeah");
        }
        StartCoroutine(ScreenSizeWatcher());
    }

    /// <summary>
    /// Gives the broadcast a receiver on this object too.
    /// </summary>
    public void OnScreenSizeChanged(object message)
    {
    }

}
