/*
 * Unity component that keeps a refresh flag: Awake records itself in a static field and
 * initializes, and RefreshContent runs Initialize again only when SetNeedRefresh has set the flag
 * since the last refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelSymbolsShowPrintSize : MonoBehaviour, IRefreshable
{
    private bool _needRefresh = true;
    private static UIPanelSymbolsShowPrintSize _instance;


    private void Awake()
    {
        _instance = this;
        Initialize();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    

    public  void Initialize()
    {
    }

    /// <summary>
    /// Returns true only on the call that clears a set flag; SetNeedRefresh followed by two calls
    /// gives true, then false.
    /// </summary>
    public bool RefreshContent()
    {
        if (_needRefresh)
        {
            Initialize();
            _needRefresh = false;
            return true;
        }

        _needRefresh = false;
        return false;
    }

    public void SetNeedRefresh()
    {
        _needRefresh = true;
    }
}
