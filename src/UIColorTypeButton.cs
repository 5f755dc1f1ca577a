/*
 * Lets one button of a group pick whether the colour panel edits the front or the back colour.
 * Each instance adds itself in Awake to a static list shared by all instances. A click on an
 * unselected button unselects every listed button and then selects itself, recolouring its text
 * and telling UIPanelColors which side is active. In Start, the front button selects itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Accessibility;

using UnityEngine.UI;


public class UIColorTypeButton : MonoBehaviour
{
	public GameObject PanelColors;
	public Button ThisButton;
	public Text ThisText;
	public bool FrontColorButton;
	public Color TextSelect;

	private	Color _textNormal = Color.black;
	private UIPanelColors _uiPanelColors;
	private static List<UIColorTypeButton> _allButtons;
	private bool _selected;

	private void Awake()
	{
		if (_allButtons == null)
		{
			_allButtons = new List<UIColorTypeButton>();
		}
		
		_allButtons.Add(this);
	}

	void Start()
	{
		
		_uiPanelColors = PanelColors.GetComponent<UIPanelColors>();
		
		if (FrontColorButton)
		{
			Select();
		}
		
	} //EndStart

	void Update()
	{

	}

	public void OnClick()
	{
		if (!_selected)
		{
			UnselectAll();
			Select();
		}
	}

	public void Select()
	{
		if (_uiPanelColors == null)
		{
			return;
		}
		_selected = true;
		ThisText.color = TextSelect;
		if (FrontColorButton)
		{
			_uiPanelColors.SetFrontColorActive();
		}
		else
		{
			_uiPanelColors.SetBackColorActive();
		}
	}
	
	
	public void UnselectAll()
	{
		if (_allButtons != null)
		{
			foreach (UIColorTypeButton button in _allButtons)
			{
				// Destroyed buttons stay in the static list but compare equal to null here, so
				// they are skipped.
				if (button != null)
				{
					button.Unselect();
				}
			}
		}
	}
	
	
	public void Unselect()
	{
		_selected = false;
		ThisText.color = _textNormal;
		
		// Unselecting switches the panel to the opposite side, so the Select that follows in
		// OnClick decides the final side.
		if (FrontColorButton)
		{
			_uiPanelColors.SetBackColorActive();
		}
		else
		{
			_uiPanelColors.SetFrontColorActive();
		}
	}

} //EndUIButtonClass
