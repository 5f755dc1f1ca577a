/*
 * Card panel for editing a category, which passes the work to the UICategoryEdit on
 * CategoryCardObject. Initialize looks the category up by id in the app, while Refresh takes it
 * directly; both fetch the component again before use. GetCard returns whichever category that
 * editor currently holds.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPanelCategory : UIPanelCard
{
	public GameObject CategoryCardObject;


	protected UICategoryEdit _uiCategoryEdit;

	public void Awake()
	{
		_uiCategoryEdit = CategoryCardObject.GetComponent<UICategoryEdit>();
	}

	void Start ()
	{
		
	}
	
	void Update () 
	{
		
	}
	
	public void Initialize()
	{
	}
	
	public override void Initialize(string categoryId)
	{
		Category category = Injector.Resolve<App>().GetCategoryById(categoryId);
		_uiCategoryEdit = CategoryCardObject.GetComponent<UICategoryEdit>();
		_uiCategoryEdit.Initialize(category);
	}
	
	public override void Refresh(IDrawable category)
	{
		_uiCategoryEdit = CategoryCardObject.GetComponent<UICategoryEdit>();
		_uiCategoryEdit.Initialize((Category)category);
	}
	
	
	public Category GetCard()
	{
		return _uiCategoryEdit.GetCard();
	}
	

}
