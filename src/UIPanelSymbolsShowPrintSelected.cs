/*
 * Lists the symbols currently chosen for printing as one button per entry from
 * UIPanelPrintManage.GetSelected. It registers itself with UIPanelPrintManage in Awake. After
 * SetNeedRefresh, the next RefreshContent rebuilds the list once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelSymbolsShowPrintSelected : MonoBehaviour, IRefreshable
{
    public GameObject ButtonSymbolPrefab;
    public Transform ContentGO;
    private static UIPanelSymbolsShowPrintSelected _instance = null;
    /// <summary>
    /// Holds the buttons made by the last Initialize, so the next run destroys exactly these and
    /// leaves other children of ContentGO alone.
    /// </summary>
    private Queue<GameObject> _symbols = new Queue<GameObject>();
    private bool _needRefresh = true;

    private void Awake()
    {
        _instance = this;
        Initialize();
        UIPanelPrintManage.RegisterRefreshable(this);
    }

    private void Start()
    {

    }

    private void Update()
    {
    }

    public void Initialize()
    {
        while (_symbols.Count > 0)
        {
            // Destroy removes the object at the end of the frame, but dequeuing drops it from the
            // queue at once, so the loop ends.
            Destroy(_symbols.Dequeue());
        }

        List<Model.Symbol.BaseSymbol> cards = UIPanelPrintManage.GetSelected();
        foreach (Model.Symbol.BaseSymbol card in cards)
        {
            GameObject cardGameObject = Instantiate(ButtonSymbolPrefab, ContentGO);
            UISymbolBase uiSymbol = cardGameObject.GetComponent<UISymbolBase>();
            uiSymbol.Initialize(card);
            _symbols.Enqueue(cardGameObject);
        }
    }
    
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
