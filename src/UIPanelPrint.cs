/*
 * Fills Content with one CardTemplate copy per App symbol, each initialized with its symbol.
 * Earlier cards are not removed, so repeated Initialize calls add duplicates.
 */
using Model.Symbol;
using UnityEngine;

public class UIPanelPrint : MonoBehaviour
{
    public RenderTexture renderTexture;
    public Transform Content;

    public GameObject CardTemplate;

    void Start()
    {

    }

    public void Initialize()
    {
        foreach (var symbol in Injector.Resolve<App>().Symbols)
        {
            var itemSelected = Instantiate(CardTemplate, Content);
            UISymbolBase uiSymbol = itemSelected.GetComponent<UISymbolBase>();
            uiSymbol.Initialize(symbol);
        }
    }

    void Update()
    {

    }
}
