using UnityEngine;
using UnityEngine.UI;

public class UIPanelColorsCategory : UIPanelColors
{

	public GameObject PanelCategoryNew;

	private void Start()
	{
		_uiPanelCard = PanelCard.GetComponent<UIPanelCategory>();
		Refresh();
	}

	void Update ()
	{
		
	}

	public override void SetFrontColorActive()
	{
		_isFrontColorActive = true;
	}

	public override void SetBackColorActive()
	{
		_isFrontColorActive = false;
	}

	/// <summary>
	/// Starts the swatches from the card's stored colours; with no card the current values stay.
	/// </summary>
	protected override void _presetCardColors()
	{
		Category category = ((UIPanelCategory)_uiPanelCard).GetCard();
		
		if (category == null)
		{
			return;
		}
		
		_frontColorHex = category.Color1;
		_backColorHex = category.Color2;
		
	}
	
	/// <summary>
	/// Starts from the edited card's own colours and writes both back, so the card always holds the
	/// current pair, then redraws the preview.
	/// </summary>
	public override void SetColor(string hexColor)
	{
		_presetCardColors();
		if (_isFrontColorActive)
		{
			_frontColorHex = hexColor;
		}
		else
		{
			_backColorHex = hexColor;
		}
		
		Category category = ((UIPanelCategory)_uiPanelCard).GetCard();
		
		category.Color1 = _frontColorHex;
		category.Color2 = _backColorHex;
		
		PanelCategoryNew.GetComponent<UIPanelCategoryNew>().RefreshCategory(category);
	}
	

}
