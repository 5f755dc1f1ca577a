/*
 * Editor for an existing category. OpenCategory binds the name field and both layer color pickers
 * to it, passing Draw so the preview is redrawn after a color pick, and then draws the preview
 * once.
 */
using UnityEngine;

public class UIPanelAdminEditCategory : MonoBehaviour
{
    public UIInputCategoryName UIInputCategoryName;
    public Transform ImageContainer;
    public UILayerColorPicker UILayerColorPicker1;
    public UILayerColorPicker UILayerColorPicker2;
    private Category _category;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void OpenCategory(Category category)
    {
        _category = category;
        UIInputCategoryName.Initialize(category);
        UILayerColorPicker1.Initialize(category, Draw);
        UILayerColorPicker2.Initialize(category, Draw);
        Draw();
    }

    private void Draw()
    {
        var drawingService = Injector.Resolve<DrawingService>();
        drawingService.Draw(_category, ImageContainer);
    }
}
