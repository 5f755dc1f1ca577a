/*
 * Card button whose click toggles the card's selected flag, redraws its check indicator, saves the
 * user configuration and marks the card panels for refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICardButtonItemSelectable : UICardButtonItem
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void Initialize(Model.Symbol.BaseSymbol symbol)
    {
        base.Initialize(symbol);

        setSelected(symbol.IsSelected);
    }

    protected void setSelected(bool selected)
    {
        symbol.IsSelected = selected;
        gameObject.GetComponentInChildren<UICategorySelectButton>().Initialize(selected);
    }

    public void OnClick()
    {
        symbol.IsSelected = !symbol.IsSelected;
        // Re-running Initialize writes the toggled flag back through setSelected and redraws the
        // indicator.
        Initialize(symbol);
        persistCard();
        Injector.Resolve<UIGlobal>().RefreshCards();
    }

    void persistCard()
    {
        var cs = Injector.Resolve<ConfigurationService>();
        cs.SaveUserConfigurationToFileOffline();
    }
}
