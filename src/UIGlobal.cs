/*
 * Registers itself in Injector on Awake so that other components can request refreshes. Refreshing
 * only sets flags: the methods call SetNeedRefresh on IRefreshable components, either on every one
 * under this object or on the configured card and category panels.
 */
using System.Collections;
using UnityEngine;

public class UIGlobal : MonoBehaviour
{
    public GameObject[] RefreshCardPanels = new GameObject[1];
    public GameObject[] RefreshCategoryPanels = new GameObject[1];
    public AudioSource Audio;

    private Transform[] _children;

    void Awake()
    {
        Injector.Bind<UIGlobal>(this);
    }

    public void RefreshAllOffline()
    {
        _children = gameObject.transform.GetComponentsInChildren<Transform>();

        foreach(Transform child in _children)
        {
            // A component nested several levels down is reached again from each of its ancestors
            // in the list, so it is flagged once per ancestor.
            var refreshables = child.GetComponentsInChildren<IRefreshable>();

            foreach (var component in refreshables)
            {
                component.SetNeedRefresh();
            }
        }
    }

    public IEnumerator RefreshAll()
    {
        RefreshAllOffline();

        // Wraps the offline call as a coroutine that finishes one frame later.
        yield return null;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RefreshCards()
    {
        refreshPanels(RefreshCardPanels);
    }

    public void RefreshCategories()
    {
        refreshPanels(RefreshCategoryPanels);
    }

    void refreshPanels(GameObject[] refreshableObjects)
    {
        foreach(var p in refreshableObjects)
        {
            var r = p.GetComponent<IRefreshable>();
            if (r != null)
                r.SetNeedRefresh();
            else
                Debug.Log("NON Refreshable object");

        }
    }
}
