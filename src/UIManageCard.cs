/*
 * Saves the card from PanelCard. A card with Id "-1" is added to the app and to every category
 * chosen in the categories picker, and any other card is updated in the app and in its categories.
 * Either way the config is saved and each object in RefreshCardList is sent RefreshContent.
 */
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;


public class UIManageCard : MonoBehaviour
{

	public GameObject PanelCard;

	public GameObject[] RefreshCardList = new GameObject[3];

	public GameObject PanelCategoriesPicker;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SaveCard()
	{
		Model.Symbol.BaseSymbol card = PanelCard.GetComponent<UIPanelCard>().GetCard();
		
		App app = Injector.Resolve<App>();
		
		if (card.Id == "-1")
		{
			app.AddSymbol(card);

			var categories = PanelCategoriesPicker.
				GetComponent<UICategoriesPickerNewCardPanel>().
				GetSelectedCategories();
			
			foreach (Category category in categories)
			{
				category.AddSymbol(card);
			}
			
			app.SaveConfig();

		}
		else
		{
			app.UpdateSymbol(card, false);
			app.UpdateSymbolInCategories(card);
			app.SaveConfig();
		}
		

		foreach (GameObject refreshChild in RefreshCardList)
		{
			refreshChild.GetComponent<IRefreshable>().RefreshContent();
		}
		
	}
}
