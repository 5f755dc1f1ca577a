using UnityEngine;

public class UIPanelManageCategory : MonoBehaviour
{
	public GameObject Canvas;
	public GameObject EditPanelCategory;
	
	public void Awake()
	{
		// Registered in Awake so other objects can resolve it in their Start.
		Injector.Bind<UIPanelManageCategory>(this);
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Loads the category into the edit panel before it is shown.
	/// </summary>
	public void EditCategory(string categoryId)
	{
		EditPanelCategory.GetComponent<UIPanelCategory>().Initialize(categoryId);
		Injector.Resolve<UIState>().ShowPanelCategoryEdit();
	}
	

}
