/*
 * Holds the category being edited and shows it: Initialize draws its picture into ImageContainer
 * and copies its upper-cased name to both the label and the input field. UpdateName and Clear both
 * go through GetCard, which creates a custom category with Id "-1" when none is held or a new one
 * is forced.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;


public class UICategoryEdit : MonoBehaviour
{

	public Transform ImageContainer;

	public Text Text;
	
	public GameObject Input;

	protected Category _category;
	
	void Start ()
	{
		
	}
	
	void Update () {
		
	}
	
	public void Initialize()
	{
		
	}
	
	public void Initialize(Category category)
	{
		_category = category;
		Injector.Resolve<DrawingService>().DrawPrepared(category, ImageContainer, ImageContainer.gameObject);
		if (category.Name != null)
		{
			// A fixed en-US culture keeps the upper-casing the same whatever the device locale is.
			Text.text = category.Name.ToUpper(new CultureInfo("en-US", false));
			Input.GetComponent<InputField>().text = Text.text;
		}
	}
	
	public void UpdateName()
	{
		InputField inputField = gameObject.GetComponentInChildren<InputField>();
		if (inputField == null)
		{
			return;
		}
		
		GetCard().Name = inputField.text;
	}
	
	public Category GetCard(bool forceNew = false)
	{
		if (_category == null | forceNew)
		{
			_category = new Category();
			_category.Id = "-1";
			_category.IsCustom = true;
		}
		return _category;
	}
	
	public void Clear()
	{
		// Clear does nothing until a category has been held; after that it swaps in a blank one
		// and redraws it.
		if (_category == null)
		{
			return;
		}
		
		_category = GetCard(true);
		
		Initialize(_category);
	}
}
