/*
 * Form for a new custom category. Reset builds a fresh category with an unused id and a blank
 * 512-pixel image, and gallery or camera picks replace that image through SaveImage. SaveCategory
 * adds the category, writes the image as PNG and saves the configuration. Reset must run before
 * the other methods, since they use the state it sets.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminCreateCategory : MonoBehaviour
{
    public UIInputCategoryName UIInputCategoryName;
    public RawImage PhotoRawImage;
    public GameObject cameraPicker;

    private App _app;
    private UIAdminManager _uiAdminManager;
    private Category _newCategory;
    private Texture2D _texture;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Reset()
    {
        
        _app = Injector.Resolve<App>();
        _uiAdminManager = Injector.Resolve<UIAdminManager>();
        var numberOfCategories = _app.GetCategoriesCount();
        while (_app.GetCategoryById("cat" + (numberOfCategories + 1)) != null) numberOfCategories++;
        _newCategory = new Category();
        _newCategory.Id = "cat" + (numberOfCategories + 1);
        // The image file name is the id plus a suffix; SaveCategory later points both image fields
        // at it.
        _newCategory.Border = _newCategory.Id + "_image";
        _newCategory.Color1 = "";
        _newCategory.Color2 = "";
        _newCategory.Image1 = "";
        _newCategory.Image2 = "";
        _newCategory.Locale = "vlastne";
        _newCategory.Name = Injector.Resolve<LocalizationService>().Translate(_newCategory.Locale);
        _newCategory.IsCustom = true;
        // Free the previous texture before replacing it, as SaveImage also does.
        Destroy(_texture);
        _texture = TextureSprite.CreateEmptyTexture(512);
        PhotoRawImage.texture = _texture;
        UIInputCategoryName.Initialize(_newCategory);
    }

    public void PickImage()
    {
        var galleryService = Injector.Resolve<GalleryService>();
        galleryService.PickImage(SaveImage);
    }

    public void TakePhoto()
    {
        var cameraService = Injector.Resolve<CameraService>();
        cameraService.TakePhoto(cameraPicker, SaveImage);
    }

    private void SaveImage(Texture2D texture)
    {
        Destroy(_texture);
        _texture = texture;
        PhotoRawImage.texture = _texture;
    }

    public void SaveCategory()
    {
        _app.AddCategory(_newCategory);
        _newCategory.Image1 = _newCategory.Border;
        _newCategory.Image2 = _newCategory.Border;
        var data = _texture.EncodeToPNG();
        File.WriteAllBytes(DrawingService.GetCustomPicturePath(_newCategory.Border, true), data);
        
        Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
        _uiAdminManager.OpenAdminPanel();
    }
}
