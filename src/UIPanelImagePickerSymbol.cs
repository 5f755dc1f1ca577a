/*
 * Image picker for a symbol held by a UIPanelSymbol. The panel is kept in its own field because
 * UIPanelSymbol.GetCard hides the base method and returns the UISymbolEdit's symbol.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;
using System;

public class UIPanelImagePickerSymbol : UIPanelImagePicker {

    protected UIPanelSymbol _uiPanelSymbol;

    // Use this for initialization
    void Start()
    {
        _uiPanelSymbol = PanelCard.GetComponent<UIPanelSymbol>();
        BaseSymbol symbol = _uiPanelSymbol.GetCard();
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void DeleteClick()
    {
        BaseSymbol symbol = _uiPanelSymbol.GetCard();
        symbol.SetTexture(null);

        // Custom symbols also have their Image1 and Image2 names emptied; SaveSymbol in
        // UIPanelSymbolNew deletes the picture file only when Image1 is empty.
        if(symbol.IsCustom) {
            symbol.Image1 = "";
            symbol.Image2 = "";
        }

        _uiPanelSymbol.Refresh(symbol);
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public override void ProcessImageFromGallery(Texture2D imageTexture) {
        IDrawable symbol = _uiPanelSymbol.GetCard();
        symbol.SetTexture(imageTexture);
        _uiPanelSymbol.Refresh(symbol);
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));
    }

    public override void processCameraResult(Texture2D texture2d) {
        IDrawable symbol = _uiPanelSymbol.GetCard();
        // Unlike the base class, the photo is stored without resizing, and a null result clears
        // the texture.
        symbol.SetTexture(texture2d);
        _uiPanelSymbol.Refresh(symbol);
        _activateButton(DeleteButton.GetComponent<Button>(), (symbol.GetTexture() != null));
    }
}
