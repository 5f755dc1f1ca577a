/*
 * Shows the level score as a row of error icons and an "attempts done / repetitions" counter, and
 * either part can be hidden. Initialize hides the whole panel when both counts are -1. Otherwise
 * it lays out the visible parts through _SetLayout, fills the texts and colours them by the
 * highlight value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILevelScorePanel : MonoBehaviour
{

	/// <summary>
	/// Holds black, which is used as the neutral text colour.
	/// </summary>
	private static Color _colorGray = new Color(0.0f,0f,0f);
	private Text _textOK;
	private Text _textError;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()  
	{
		
	}
	
	public void Initialize(EmotionsGameService.GameLevel gl , int remainingErrorCount = -1, int remainingAttemptCount = -1, string highlight = "")
	{
		
		if (remainingErrorCount == -1 && remainingAttemptCount == -1)
		{
			gameObject.SetActive(false);
			return;
		}		
		gameObject.SetActive(true);
		
		// The OK and Error children are looked up once and then cached.
		_textOK = _textOK != null ? _textOK : this.transform.Find("OK").GetComponent<Text>();
		_textError = _textError != null ? _textError : this.transform.Find("Error").GetComponent<Text>();
		
		_InitializeLayout(remainingErrorCount, remainingAttemptCount);
		
		_textError.text = "";
		
		string separator = "";
		
		// Shows one icon fewer than the remaining errors: 3 gives two icons, while 1, 0 or -1 give
		// none.
		for (int i =0 ; i< remainingErrorCount-1; i++)
		{
			_textError.text += separator + "\uE005" ;

			separator = " ";
			
		}
		
		// Example: Repetition 5 with 2 attempts left shows "3/5" followed by the icon.
		_textOK.text = (gl.Repetition - remainingAttemptCount).ToString()
			+ "/" + gl.Repetition.ToString() + " \uE068";

		// "err" turns the errors red and "ok" turns the counter green; any other value leaves both
		// neutral.
		if (highlight == "err")
		{
			_textOK.color = _colorGray;
			_textError.color = Color.red;
		}
		else
		
		if (highlight == "ok")
		{
			_textOK.color = Color.green;
			_textError.color = _colorGray;
		}
		else
		{
			_textOK.color = _colorGray;
			_textError.color = _colorGray;
		}
	
	}

	private void _InitializeLayout(int remainingErrorCount= -1, int remainingAttemptCount = -1)
	{
		_SetLayout(remainingErrorCount != -1, remainingAttemptCount != -1);
	}

	/// <summary>
	/// A count of -1 hides its text. The panel's left anchor is 0.8 when both parts show and 0.9
	/// otherwise. When shown together, the errors fill the left half and the counter the right; a
	/// part shown alone spans the full width.
	/// </summary>
	private void _SetLayout(bool errorPanel, bool okPanel)
	{
		RectTransform panelRT = this.gameObject.GetComponent<RectTransform>();
		Vector2 anchor = panelRT.anchorMin;
		anchor.x = (errorPanel && okPanel) ? 0.8f : 0.9f;
		panelRT.anchorMin = anchor;

		if (!errorPanel)
		{
			_textError.gameObject.SetActive(false);
		}
		else
		{
			_textError.gameObject.SetActive(true);
			
			RectTransform errorRT = _textError.gameObject.GetComponent<RectTransform>();

			anchor = errorRT.anchorMin;

			anchor.x = 0f;

			errorRT.anchorMin = anchor;
			
			anchor = errorRT.anchorMax;

			anchor.x = okPanel ? 0.5f : 1f;

			errorRT.anchorMax = anchor;
		}

		if (!okPanel)
		{
			_textOK.gameObject.SetActive(false);
		}
		else
		{
			_textOK.gameObject.SetActive(true);
			
			RectTransform okRT = _textOK.gameObject.GetComponent<RectTransform>();

			anchor = okRT.anchorMin;

			anchor.x = errorPanel ? 0.5f : 0f;

			okRT.anchorMin = anchor;
			
			anchor = okRT.anchorMax;

			anchor.x = 1f;

			okRT.anchorMax = anchor;
		}
		
	}
	
}
