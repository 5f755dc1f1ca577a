using UnityEngine;
using UnityEngine.Accessibility;

using UnityEngine.UI;


public class UICardColorTile : MonoBehaviour
{
	
	
	private string _hexColor;
	private UIPanelColors _uiPanelColors;
	
	// Use this for initialization
	void Start ()
	{	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Must be called before OnClick, which uses the panel set here.
	/// </summary>
	public void Initialize(string hexColor, UIPanelColors uiPanelColors)
	{
		_hexColor = hexColor;
		_uiPanelColors = uiPanelColors;
	}
	
	public void OnClick()
	{
		_uiPanelColors.SetColor(_hexColor);
	}
}
