using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Administration Symbol Button
/// </summary>
public class UIButtonAdminSymbol : MonoBehaviour
{
    public Transform ImageContainer;
    public Text Text;

    private DrawingService _drawingService;
    private UIAdminManager _uiAdminManager;
    private Model.Symbol.BaseSymbol _symbol;

    /// <summary>
    /// initializes the button with the drawing
    /// </summary>
    public void Initialize(Model.Symbol.BaseSymbol symbol)
    {
        _drawingService = Injector.Resolve<DrawingService>();
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
        _symbol = symbol;

        Text.text = symbol.Name;

        // The symbol must be assigned before drawing.
        _drawingService.Draw(_symbol, ImageContainer);
    }

    /// <summary>
    /// Handles OnClick event.
    /// </summary>
    public void OnClick()
    {
        _uiAdminManager.OpenAdminEditSymbolPanel(_symbol);
    }
}
