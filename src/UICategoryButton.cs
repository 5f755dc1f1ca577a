/*
 * Category tab that shows the category name and image. On click it clears the selection across the
 * categories panel, opens the category in the symbols panel, highlights itself and plays the
 * category sound. Initialize must run before any selection call, because it caches the Button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class UICategoryButton : MonoBehaviour
{
    public Transform ImageContainer;
    public Text Text;
    public Color ButtonNormal;
    public Color ButtonSelect;
    public Color TextNormal;
    public Color TextSelect;

    Button _button;
    DrawingService _drawingService;
    UIPanelCategories _uiPanelCategories;
    UIPanelSymbols _uiPanelSymbols;
    Category _category;

    public void Initialize(Category category, UIPanelCategories uiPanelCategories, UIPanelSymbols uiPanelSymbols)
    {
        _drawingService = Injector.Resolve<DrawingService>();
        _uiPanelCategories = uiPanelCategories;
        _uiPanelSymbols = uiPanelSymbols;
        _category = category;

        // A fixed culture keeps the upper-casing independent of the device locale.
        Text.text = category.Name.ToUpper(new CultureInfo("en-US", false));
        _button = GetComponent<Button>();

        _drawingService.DrawPrepared(_category, ImageContainer, ImageContainer.gameObject);
    }

    public void Update()
    {
    }

    public void OnClick()
    {
        // The reset runs before Select so that it does not undo this button's highlight.
        _uiPanelCategories.ResetSelection();
        _uiPanelSymbols.OpenCategory(_category);
        Select();

        AudioUtil.PlayCategoryAudioClip(_category.Sound_SK, this);
    }

    public void Select()
    {

        // ColorBlock is a struct, so it is copied, changed and assigned back.
        var colors = _button.colors;
        colors.normalColor = ButtonSelect;
        _button.colors = colors;
        Text.color = TextSelect;
    }

    public void ResetSelection()
    {
        var colors = _button.colors;
        colors.normalColor = ButtonNormal;
        _button.colors = colors;
        Text.color = TextNormal;
    }
}
