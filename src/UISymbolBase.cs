/*
 * Draws a symbol's picture into ImageObject through DrawingService and shows its name in upper
 * case.
 */
using System.Globalization;
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

public class UISymbolBase : MonoBehaviour
{
    public Image ImageObject;
    public Text TextObject;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public virtual void Initialize(BaseSymbol symbol)
    {
        // A null symbol leaves the image and the text unchanged.
        if (symbol == null)
        {
            return;
        }
        
        DrawingService drawingService = Injector.Resolve<DrawingService>();
        drawingService.DrawPrepared(symbol, ImageObject.transform, ImageObject.gameObject);
        
        if (symbol.Name != null)
        {
            // A fixed en-US culture gives the same upper-casing on every device; a null name keeps
            // the previous text.
            TextObject.text = symbol.Name.ToUpper(new CultureInfo("en-US", false));
        }
    }
}
