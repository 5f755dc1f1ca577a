/*
 * Image picker for the edited category: a gallery image or a camera result becomes the category's
 * texture, and delete removes it. Each of these refreshes the card panel and enables the delete
 * button only while a texture is set. Reset reruns Start, which reads the panel's category again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelImagePickerCategory : UIPanelImagePicker {

	private void Start()

	{
		_uiPanelCard = PanelCard.GetComponent<UIPanelCategory>();

		Category category = ((UIPanelCategory)_uiPanelCard).GetCard();
		
		_activateButton(DeleteButton.GetComponent<Button>(), category.GetTexture() != null);
	}

	void Update()
	{

	} //EndUpdate

	public override void DeleteClick()
	{
		Category category = ((UIPanelCategory)_uiPanelCard).GetCard();
		
		category.SetTexture(null);
		
		// Only custom categories lose their image keys; other categories keep them.
		if (category.IsCustom)
		{
			category.Image1 = "";
			category.Image2 = "";
		}
			
		
		_uiPanelCard.Refresh(category);
		
		
		
		_activateButton(DeleteButton.GetComponent<Button>(), category.GetTexture() != null);
		
		// Frees assets no longer referenced, such as the dropped texture, and then forces a
		// collection.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public override void ProcessImageFromGallery(Texture2D imageTexture)
	{
		Category category = ((UIPanelCategory)_uiPanelCard).GetCard();
		category.SetTexture(imageTexture);

		_uiPanelCard.Refresh(category);
		_activateButton(DeleteButton.GetComponent<Button>(), category.GetTexture() != null);

	}
	
	public override void processCameraResult(Texture2D texture2d)
	{

		
		Category category = ((UIPanelCategory)_uiPanelCard).GetCard();
		category.SetTexture(texture2d);

		_uiPanelCard.Refresh(category);
		_activateButton(DeleteButton.GetComponent<Button>(), category.GetTexture() != null);

	}
	
	public void Reset()
	{
		Start();
	}
}
