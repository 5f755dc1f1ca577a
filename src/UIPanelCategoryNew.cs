/*
 * Turns the category editor's contents into a stored category. AddCategory and SaveCategory add or
 * update the edited category in the app and handle its custom picture under the key "c" plus its
 * Id. They then save the config and refresh the category views through UIGlobal. RefreshCategory
 * redraws the editor, and Clear resets the editor, the audio picker and the image picker.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public class UIPanelCategoryNew : UIPanelCardNew2 
{
	public GameObject CategoryEdit;
	
	// Use this for initialization
	void Start () 
	{
		CategoryEdit.GetComponent<UICategoryEdit>().Initialize();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void RefreshCategory(Category category)
	{
		CategoryEdit.GetComponent<UICategoryEdit>().Initialize(category);
	}
	
	public void AddCategory()
	{
		
		Category category = CategoryEdit.GetComponent<UICategoryEdit>().GetCard();
		App app = Injector.Resolve<App>();
		app.AddCategory(category);
		
		// The key is built after the add; for example, an Id of "7" gives the key "c7".
		string imageKey = "c" + category.Id;
		
		Texture2D texture = category.GetTexture();
		
		// With a picture, both image fields point at the key and the texture is written to the
		// custom path; without one, any file at that path is deleted.
		if (texture != null)
		{
			
			category.Image1 = imageKey;
			category.Image2 = imageKey;

			string path = DrawingService.GetCustomPicturePath(imageKey, true);

			SaveTextureToFile(texture, path);
		}
		else
		{
			string path = DrawingService.GetCustomPicturePath(imageKey, false);
			if (File.Exists(path))
			{

				File.Delete(path);
			}
		}
		
		app.SaveConfig();
		
		Injector.Resolve<UIGlobal>().RefreshCategories();
	}

	/// <summary>
	/// Same picture handling as AddCategory, applied to an existing category; without a new picture
	/// the file is deleted only once the category names none.
	/// </summary>
	public void SaveCategory()
	{
		
		Category category = CategoryEdit.GetComponent<UICategoryEdit>().GetCard();
		App app = Injector.Resolve<App>();
		app.UpdateCategory(category);
		string imageKey = "c" + category.Id;
		
		Texture2D texture = category.GetTexture();
		
		if (texture != null)
		{
			
			category.Image1 = imageKey;
			category.Image2 = imageKey;

			string path = DrawingService.GetCustomPicturePath(imageKey, true);

			SaveTextureToFile(texture, path);
		}
		else if (string.IsNullOrEmpty(category.Image1))
		{
			string path = DrawingService.GetCustomPicturePath(imageKey, false);
			if (File.Exists(path))
			{

				File.Delete(path);
			}


		}
		
		app.SaveConfig();
		
		Injector.Resolve<UIGlobal>().RefreshCategories();

	}
	
	public void Clear()
	{
		
		CategoryEdit.GetComponent<UICategoryEdit>().Clear();
		
		PanelAudioPicker.GetComponent<UIAudioRecorderCategory>().Initialize();
		
		// Reset reruns the picker's Start, so its delete button reflects the blank category just
		// created.
		PanelImagePicker.GetComponent<UIPanelImagePickerCategory>().Reset();

		ShowImagePickerContent();
	}
}
