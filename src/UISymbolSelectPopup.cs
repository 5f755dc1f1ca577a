/*
 * Card tile for a symbol with a popup of actions. It draws the symbol and its name and shows its
 * IsSelected flag on a UISymbolSelectButton. The user can toggle that flag, remove the symbol or
 * open it in an edit panel. Changes go to App and are saved, then UIGlobal refreshes the cards.
 * The caller supplies the edit panel and the list to refresh through the two setters.
 */
using System.Globalization;
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

public class UISymbolSelectPopup : MonoBehaviour
{
    public Transform ImageContainer;
    public GameObject Popup;
    
    protected BaseSymbol _symbol;
    protected DrawingService _drawingService;
    protected App _app;
    protected UIPanelSymbolNew _uiPanelSymbolEdit = null;
    protected IRefreshable _refreshCardList = null;
    
    private void Start()
    {
    }

    private void Update()
    {
    }

    public virtual void Initialize()
    {
    }

    public void SetPanelSymbolEdit(UIPanelSymbolNew uiPanelSymbolEdit)
    {
        _uiPanelSymbolEdit = uiPanelSymbolEdit;
    }

    public void SetCurrentRefreshSymbolList(IRefreshable refreshCardList)
    {
        _refreshCardList = refreshCardList;
    }
    
    public virtual void Initialize(BaseSymbol symbol)
    {
        this.gameObject.GetComponentInChildren<Text>().text = symbol.Name.ToUpper(new CultureInfo("en-US", false));
        _drawingService = Injector.Resolve<DrawingService>();
        _drawingService.DrawPrepared(symbol, ImageContainer, ImageContainer.gameObject);
        SetSelected(symbol.IsSelected);

        // _symbol ends up as the passed instance in either case, so toggles change the caller's
        // object.
        if (_symbol == null || _symbol.IsSelected != symbol.IsSelected)
        {
            _symbol = symbol;
        }
        else
        {
            _symbol = symbol;
        }
    }

    public void OnClick()
    {
        TogglePopup();
    }

    public void TogglePopup()
    {
        if (Popup.activeSelf)
        {
            Popup.SetActive(false);
        }
        else
        {
            Popup.SetActive(true);
        }
    }

    public void ToggleSymbolActive()
    {
        // Flips the flag on the held symbol, repaints the button, then persists the change and
        // refreshes the cards.
        _symbol.IsSelected = !_symbol.IsSelected;
        SetSelected(_symbol.IsSelected);
        _persistSymbol();
        Injector.Resolve<UIGlobal>().RefreshCards();
    }

    public virtual void SetSelected(bool selected)
    {
        UISymbolSelectButton selectButton = gameObject.GetComponentInChildren<UISymbolSelectButton>();
        selectButton.Initialize(selected);
    }

    public void RemoveSymbol()
    {
        // Removal happens only when App reports the symbol unused. Otherwise a dialog with a fixed
        // message is shown and nothing changes.
        if (!_getApp().IsSymbolUsed(_symbol.Id))
        {
            _getApp().RemoveSymbolById(_symbol.Id);
            Injector.Resolve<UIGlobal>().RefreshCards();
            // Optional list, set through SetCurrentRefreshSymbolList; without it only UIGlobal's
            // cards are refreshed.
            if (_refreshCardList != null)
            {
                _refreshCardList.RefreshContent();
            }

            // Closes the action popup after a successful removal.
            TogglePopup();
            _getApp().SaveConfig();
        }
        else
        {
            UIPopupDialog.Instance.SetTitle("Vymazanie karty").SetMessage("Kartu nie je možné vymazať, ak sa používa vo vetách alebo dennom režime. Najskôr odoberte kartu z viet a denneho režimu a potom danú kartu vymažte.").Show();
        }
    }

    public void EditSymbol()
    {
        if (_uiPanelSymbolEdit != null)
        {
            _uiPanelSymbolEdit.Initialize(_symbol);
        }
    }

    protected void _persistSymbol()
    {
        // Only a symbol already known to App is updated and saved; otherwise nothing is written.
        if (_getApp().GetSymbolById(_symbol.Id) != null)
        {
            _getApp().UpdateSymbol(_symbol, false);
            // _app is set here because _getApp has just run.
            _app.SaveConfig();
        }
    }

    protected App _getApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }

        return _app;
    }
}
