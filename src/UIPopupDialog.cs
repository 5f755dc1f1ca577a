using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box that panels fill and show. Dialog is its panel, closed by its own button; Instance is
/// set when it wakes, as UIParentalGate does.
/// </summary>
public class UIPopupDialog : MonoBehaviour
{
	public static UIPopupDialog Instance;

	public UIDialog Dialog;
	public Text TitleText;
	public Text MessageText;

	private PopupDialog _popupDialog = new PopupDialog();

	void Awake()
	{
		Instance = this;
	}

	public UIPopupDialog SetTitle(string title)
	{
		_popupDialog.Title = title;
		return this;
	}

	public UIPopupDialog SetMessage(string message)
	{
		_popupDialog.Message = message;
		return this;
	}

	public void Show()
	{
		TitleText.text = _popupDialog.Title;
		MessageText.text = _popupDialog.Message;
		Dialog.gameObject.SetActive(true);
	}
}
