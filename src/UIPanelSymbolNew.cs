/*
 * Drives the screen for creating or editing a symbol. The symbol is edited in the UISymbolEdit on
 * SymbolEdit, its categories in a UICategoriesPickerNewCardPanel. The inherited image, color and
 * audio panels and the categories panel are shown one at a time. AddSymbol and SaveSymbol store
 * the symbol in App, link it to the chosen categories, write or delete its picture file, save the
 * config and refresh the global category and card views. Clear resets every part for the next
 * symbol and reselects the category last given to SetSelectedCategory.
 */
using System;
using System.IO;
using Model.Symbol;
using UnityEngine;

public class UIPanelSymbolNew : UIPanelCardNew2 {
    public GameObject PanelCategoriesPicker;
    public GameObject SymbolEdit;
    public GameObject ImagePickerButton;
    /// <summary>
    /// Remembered by SetSelectedCategory so Clear can preselect it again.
    /// </summary>
    private string categoryId;

    // Use this for initialization
    void Start()
    {
        SymbolEdit.GetComponent<UISymbolEdit>().Initialize();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize(BaseSymbol symbol)
    {
        RefreshSymbol(symbol);
        PanelCategoriesPicker.GetComponent<UICategoriesPickerNewCardPanel>().Initialize(symbol);
        Injector.Resolve<UIState>().ShowPanelSymbolEdit();
    }

    public void RefreshSymbol(BaseSymbol symbol)
    {
        SymbolEdit.GetComponent<UISymbolEdit>().Initialize(symbol);
    }

    public void AddSymbol()
    {
        var newCategories = PanelCategoriesPicker.GetComponent<UICategoriesPickerNewCardPanel>().GetSelectedCategories();
        // A new symbol needs at least one category; without one, a popup is shown and nothing is
        // saved.
        if (newCategories.Count == 0)
        {
            UIPopupDialog.Instance.SetTitle("Pridanie karty")
                .SetMessage("Karta nemá vybrané žiadne kategórie. Vyberte kategóriu a potom kartu uložte.")
                .Show();
            return;
        }
        var symbol = SymbolEdit.GetComponent<UISymbolEdit>().GetCard();
        App app = Injector.Resolve<App>();
        app.AddSymbol(symbol);

        foreach (Category category in newCategories)
        {
            category.AddSymbol(symbol);
        }

        // The picture name is "s" plus the symbol id as it stands after App.AddSymbol; for id 42
        // it is "s42", used both for Image1 and Image2 and for the file path.
        var apperance = "s" + symbol.Id;
        var texture2d = symbol.GetTexture();
        if (texture2d != null)
        {
            symbol.Image1 = apperance;
            symbol.Image2 = apperance;
            string path = DrawingService.GetCustomPicturePath(apperance, true);
            SaveTextureToFile(texture2d, path);
        }
        else
        {
            // Without a texture, any earlier file at that name is removed.
            string path = DrawingService.GetCustomPicturePath(apperance, false);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        app.SaveConfig();
        Injector.Resolve<UIGlobal>().RefreshCategories();
        Injector.Resolve<UIGlobal>().RefreshCards();
    }

    public void SaveSymbol()
    {
        var symbol = SymbolEdit.GetComponent<UISymbolEdit>().GetCard();

        App app = Injector.Resolve<App>();
        app.UpdateSymbol(symbol, false);
        // Removing the symbol from all categories and re-adding it to the selected ones replaces
        // its category set; unlike in AddSymbol, an empty selection is allowed and leaves the
        // symbol in none.
        app.RemoveSymbolFromCategories(symbol);

        var categories = PanelCategoriesPicker.GetComponent<UICategoriesPickerNewCardPanel>().GetSelectedCategories();
        foreach (Category category in categories)
        {
            category.AddSymbol(symbol);
        }

        var apperance = "s" + symbol.Id;
        var texture2d = symbol.GetTexture();
        if (texture2d != null)
        {
            symbol.Image1 = apperance;
            symbol.Image2 = apperance;
            string path = DrawingService.GetCustomPicturePath(apperance, true);
            SaveTextureToFile(texture2d, path);
        }
        else if (String.IsNullOrEmpty(symbol.Image1))
        {
            // The file is deleted only when the symbol has no image name, so a symbol that still
            // names a picture keeps its file.
            string path = DrawingService.GetCustomPicturePath(apperance, false);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        app.UpdateSymbolInCategories(symbol);
        app.SaveConfig();
        Injector.Resolve<UIGlobal>().RefreshCategories();
        Injector.Resolve<UIGlobal>().RefreshCards();
    }

    public void Clear()
    {
        var symbolEdit = SymbolEdit.GetComponent<UISymbolEdit>();
        symbolEdit.Clear();
        symbolEdit.Initialize();
        var categoriesPicker = PanelCategoriesPicker.GetComponent<UICategoriesPickerNewCardPanel>();
        categoriesPicker.ClearSelected();
        // The remembered category is selected again after the selections are cleared.
        categoriesPicker.SetSelectedCategory(categoryId);
        PanelAudioPicker.GetComponent<UIAudioRecorderSymbol>().Initialize();
        ShowImagePickerContent();
        // Shows the image tab and highlights its button as if clicked.
        ImagePickerButton.GetComponent<UIHighlightButton>().OnClick();
    }

    /// <summary>
    /// Each inherited tab hides the categories panel first, then lets the base show its own panel.
    /// </summary>
    public override void ShowImagePickerContent()
    {
        PanelCategoriesPicker.SetActive(false);
        base.ShowImagePickerContent();
    }

    public override void ShowColorPickerContent()
    {
        PanelCategoriesPicker.SetActive(false);
        base.ShowColorPickerContent();
    }

    public override void ShowAudioPickerContent()
    {
        PanelCategoriesPicker.SetActive(false);
        base.ShowAudioPickerContent();
    }

    public virtual void ShowCategoriesPickerContent()
    {
        PanelImagePicker.SetActive(false);
        PanelColorPicker.SetActive(false);
        PanelAudioPicker.SetActive(false);
        PanelCategoriesPicker.SetActive(true);
    }

    public void SetSelectedCategory(string categoryId) {
        this.categoryId = categoryId;
        PanelCategoriesPicker.GetComponent<UICategoriesPickerNewCardPanel>().SetSelectedCategory(categoryId);
    }
}
