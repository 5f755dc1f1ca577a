/*
 * Shows or hides its GameObject depending on whether the UI is in admin mode. ShowForAdmin selects
 * whether the panel is for admins or for everyone else. The panel registers itself with UIState
 * when it is constructed, and later calls to RefreshContent apply a pending visibility update
 * once.
 */
using UnityEngine;

public class UIAdminPanel : MonoBehaviour, IRefreshable, IConditionalPanel
{
    public bool ShowForAdmin = true;
    private bool _needRefresh = true;

    public UIAdminPanel()
    {
        // Registration happens in the constructor, so UIState can reach the panel before Awake.
        UIState.RegisterAdminRefresh(this);
    }

    public void Awake()
    {
        ShowIfAdmin();
    }

    private void Start()
    {
        ShowIfAdmin();
    }

    private void Update()
    {
    }

    public void ShowIfAdmin()
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null. This
        // check stops a refresh from touching a destroyed panel.
        if (this == null)
        {
            return;
        }
        if (ShouldBeVisible())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public bool RefreshContent()
    {
        // Returns true only when a refresh was pending, and clears the flag until SetNeedRefresh
        // sets it again.
        if (_needRefresh)
        {
            ShowIfAdmin();
            _needRefresh = false;
            return true;
        }
        return false;
    }

    public void SetNeedRefresh()
    {
        _needRefresh = true;
    }

    public bool ShouldBeVisible()
    {
        if (this == null)
        {
            return false;
        }
        if (ShowForAdmin)
        {
            if (UIState.IsAdmin())
            {
                return true;
            }
        }
        else
        {
            if (!UIState.IsAdmin())
            {
                return true;
            }
        }
        return false;
    }
}
