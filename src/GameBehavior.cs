using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Model;

public class GameBehavior : MonoBehaviour
{
	/// <summary>
	/// -1 marks an unset or unlimited count; the score panel receives these raw values.
	/// </summary>
	protected int _levelRemainingAtemptCount = -1;
	/// <summary>
	/// Holds MaxError + 1 because the limit is reached when this counts down to 0, so MaxError 2
	/// allows two errors and ends the level on the third. -1 means no limit.
	/// </summary>
	protected int _levelRemainingErrorCount = -1;
	/** indikátor, či sa prekročil číslo maximálneho možného počtu chýb v danom leveli */
	protected bool _errorLimitFlag = false;
	/** set while an answer's result is shown; further answers are ignored until it is cleared */
	protected bool _matchPending = false;
	/** counts the popups shown with a timeout, so only the latest one's timer hides it */
	private int _autoHideCount = 0;
	/** indikátor posledného odkliknutého emocionálneho stavu (typu pomocníka) */
	protected Emotion.Type _lastEmotionType = Emotion.Type.nahnevany;	// default
	protected static Color _colorGray=new Color(0,0,0);

	protected Text _textOK;
	protected Text _textError;

	protected UILevelScorePanel _uiLevelScorePanel;

	protected Emotion.Type _currentEmotionType;

	protected EmotionMatchItem _emi;

	// zoznam obrázkov v adresári pre danú emóciu ( adresár je pomenovaný rovnako ako daná emócia)
	protected static Dictionary<Emotion.Type, int[]> _emotionCartoonIndexes = new Dictionary<Emotion.Type, int[]>()
	{ 
		// které obrázky jsou klikací pro jednotlivé situace kreslené
		{ Emotion.Type.nahnevany , new []{ 4, 5, 11, 12, 14, 15 } },
		{ Emotion.Type.prekvapeny, new []{ 1, 2, 3, 5, 6, 8, 9, 11, 12, 13, 14 } },
		{ Emotion.Type.smutny    , new []{ 1, 5, 6, 7, 8, 9 } },
		{ Emotion.Type.spokojny  , new []{ 10, 11, 12, 13, 14, 15, 16 } },
		{ Emotion.Type.vesely    , new []{ 2, 5, 9, 11, 12, 13, 14 } },
		{ Emotion.Type.vystraseny , new []{ 2, 4, 5, 7, 8, 9, 11, 12, 14 } }
	};
	// které obrázky jsou klikací pro jednotlivé situace fotky
	protected static Dictionary<Emotion.Type, int[]> _emotionPhotoIndexes = new Dictionary<Emotion.Type, int[]>()
	{ 
		{ Emotion.Type.nahnevany  , new []{ 1, 5, 6, 9, 10, 12, 13 , 20} },
		{ Emotion.Type.prekvapeny , new []{ 2, 4, 6, 11, 12, 14, 16, 17, 19 } },
		{ Emotion.Type.smutny     , new []{ 1, 7, 14 } },
		{ Emotion.Type.spokojny   , new []{ 1, 3, 4, 5, 6, 9, 16, 17}  },
		{ Emotion.Type.vesely     , new []{ 3, 6, 8, 16, 17, 18, } },
		{ Emotion.Type.vystraseny , new []{ 3, 8, 18, 21, 22, 23, 24 } }
	};

	/// <summary>
	/// Per-emotion image counts for drawn situations; keyed by the same Emotion.Type values as the
	/// index tables above.
	/// </summary>
	protected static Dictionary<Emotion.Type, int> _situationCartoonsCount = new Dictionary<Emotion.Type, int>()
	{
		{ Emotion.Type.nahnevany, 13 }, // počet obrázků pre reálne kreslené situácie
		{ Emotion.Type.prekvapeny, 10 },
		{ Emotion.Type.smutny, 16 },
		{ Emotion.Type.spokojny, 16 },
		{ Emotion.Type.vesely, 15 },
		{ Emotion.Type.vystraseny, 15 }
	};

	protected static Dictionary<Emotion.Type, int> _situationPhotosCount = new Dictionary<Emotion.Type, int>()
	{
		{ Emotion.Type.nahnevany, 22 }, // počet obrázkov pre reálne fotografované situácie
		{ Emotion.Type.prekvapeny, 12 },
		{ Emotion.Type.smutny, 16 },
		{ Emotion.Type.spokojny, 21 },
		{ Emotion.Type.vesely, 20 },
		{ Emotion.Type.vystraseny, 20 }
	};

	public enum ImageType { cartoons = 0, photos = 1 };
	public ImageType PictureType = ImageType.cartoons;

	protected static System.Random _rnd;

	protected DrawingServiceSituation _dss;
	protected IEmotionsGameService _egs;
	protected static App _app;


    /// <summary>
    /// Unity calls Start once before the first frame, so a subclass's service must be resolvable by
    /// then.
    /// </summary>
    void Start()  
    {
    	Initialize(true);
    }

    void Update()
    {
    }

    /// <summary>
    /// Hiding the screen stops its coroutines, the result's one too, so its answer no longer
    /// blocks the next.
    /// </summary>
    void OnDisable()
    {
    	_matchPending = false;
    }

    // zobrazit aktuálny level a predbežné skóre
    public virtual void Initialize(bool resetAtemptCount=true)
    {
    	_GetEmotionsGameService();

    	if (_egs.IsLastLevel())
    	{
    		ShowFinishPopup();
    		return;
    	}

    	int level = _egs.GetCurrentLevel();
		EmotionsGameService.GameLevel gl = _egs.GetCurrentLevelInfo();

		if (resetAtemptCount)
		{
	    	Debug.Log(" loto max err:" + _GetApp().EmotionsGameLotoMaxLevelError);
			_levelRemainingAtemptCount = gl.Repetition;

			// A global Loto error limit from App overrides the level's own MaxError, but only for
			// Loto levels. A limit of 3 gives a counter of 4.
			if (_GetApp().EmotionsGameLotoMaxLevelError != -1 && gl.type == EmotionsGameService.GameType.Loto)
			{
				_levelRemainingErrorCount = _GetApp().EmotionsGameLotoMaxLevelError + 1;
			}
			else if (gl.MaxError != -1)
			{
				_levelRemainingErrorCount = gl.MaxError + 1;
			}
			else
			{
				_levelRemainingErrorCount = -1;
			}
		}

		_UpdateScorePanel();

    	// The score panel is refreshed before the board is built, so the subclass board sees
    	// counters that are already set.
    	_InitializeBoard(resetAtemptCount, gl);

    	if (resetAtemptCount)
    	{
			// A positive GameLevelNr replaces the service's level index in the popup title.
			if (gl.GameLevelNr > 0)
				level = gl.GameLevelNr;

			if (_egs.ShowLevelInfo())
			{
	    		ShowPopup("Level "+level, "Popup", 1.5f);
	    	}
	    }

    }

    public void ShowFinishPopup()
    {
    	ShowPopup("Gratulujeme. Úspešne ste rozoznali všetky zobrazené emócie.","PopupDone", 0);
    }

    /// <summary>
    /// Hook for subclasses to lay out the board; this base class draws nothing.
    /// </summary>
    protected virtual void _InitializeBoard(bool resetAttemptCount, EmotionsGameService.GameLevel gl)
    {
    }

    // formátuje textové polia a zobrazuje aktuálne počty úspechov a neúspechov podľa aktuálneho levelu
    protected void _UpdateScorePanel(string highlight="")
    {
    	// The return value is ignored here; subclasses are expected to set _egs.
    	_GetEmotionsGameService();

	    EmotionsGameService.GameLevel gl = _egs.GetCurrentLevelInfo();
		_GetUILevelScorePanel().Initialize(gl, _levelRemainingErrorCount , _levelRemainingAtemptCount, highlight);
    }

    public void ResetGame()
    {
    	_GetEmotionsGameService();

    	// After a lost level only this level is restarted, and game progress is kept. Otherwise
    	// the whole game is reset.
    	if (!_errorLimitFlag)
    	{
			_egs.ResetGame();
		}
		_errorLimitFlag = false;
		Initialize(true);

    	HidePopup("PopupDone");
    }

    /// <summary>
    /// Does nothing to an unlimited counter (-1). On reaching 0 it raises _errorLimitFlag, which
    /// makes the next ResetGame keep progress, and restarts the level.
    /// </summary>
    protected void _AttemptFailed()
    {
    	if (_levelRemainingErrorCount > 0)
    		_levelRemainingErrorCount--;
    	
    	if (_levelRemainingErrorCount == 0)
    	{
			_errorLimitFlag = true;
			string slovo = (_GetApp().Gender=="on") ? "spravil" : "spravila";

    		_GetEmotionsGameService();
			// The App Loto limit counts on Loto levels only, as in Initialize.
			int maxError = _GetApp().EmotionsGameLotoMaxLevelError != -1 && _egs.GetCurrentLevelInfo().type == EmotionsGameService.GameType.Loto ? _GetApp().EmotionsGameLotoMaxLevelError : _egs.GetCurrentLevelInfo().MaxError;
			if (_egs.ShowLevelInfo())
			{
    			ShowPopup("Je nám ľúto, "+slovo+" si "+(maxError+1)+" chyby. Skús Level " + _GetEmotionsGameService().GetCurrentLevel() + " znovu.","PopupDone", 0);
    		} else
    		{
    			ShowPopup("Je nám ľúto, "+slovo+" si "+(maxError+1)+" chyby. Skús znovu.","PopupDone", 0);    			
    		}
    		// Refills the counters right after the popup, so the logged count below is the new
    		// one.
    		Initialize(true);
    	}
    	Debug.Log("remaining error count:" + _levelRemainingErrorCount );
    }

    public UILevelScorePanel _GetUILevelScorePanel()
    {
    	if (_uiLevelScorePanel == null)
    	{
    		_uiLevelScorePanel = transform.Find("SAPanel").Find("LevelScorePanel").GetComponent<UILevelScorePanel>();
    	}
    	return _uiLevelScorePanel;
    }

    /// <summary>
    /// Hides the popup after timeout seconds; a popup reopened meanwhile is left to its own,
    /// later timer.
    /// </summary>
    System.Collections.IEnumerator _AutoHide(string popupName, float timeout)
    {
    	int shown = ++_autoHideCount;
    	yield return new WaitForSeconds(timeout);
    	if (shown == _autoHideCount)
    	{
       		HidePopup(popupName);
       	}
    }

	public void HidePopup(string popupName)
	{
    	Transform popup = transform.Find("SAPanel").Find(popupName);
    	popup.gameObject.SetActive(false);
	}

    /// <summary>
    /// The popup is looked up under SAPanel by name and must have a child "Text" with a Text
    /// component. A timeout of 0 or less keeps it open.
    /// </summary>
    public void ShowPopup(string message, string popupName="Popup", float timeout=0f)
    {
    	Transform popup = transform.Find("SAPanel").Find(popupName);
    	Transform text = popup.transform.Find("Text");

    	Text txt = text.gameObject.GetComponent<Text>();
    	txt.text = message;

    	popup.gameObject.SetActive(true);

    	if (timeout>0)
    	{
    		StartCoroutine(_AutoHide(popupName, timeout));
    	}
    }

    protected DrawingServiceSituation _GetDrawingServiceSituation()
    {
    	if (_dss == null)
    	{
    		_dss = Injector.Resolve<DrawingServiceSituation>();
    	}
    	return _dss;
    }

    /// <summary>
    /// Subclasses must override this to return and cache their game service; the base always
    /// returns null.
    /// </summary>
    protected virtual IEmotionsGameService _GetEmotionsGameService()
    {
    	return null;
    }

	protected static App _GetApp()
	{
    	if (_app == null)
    	{
    		_app = Injector.Resolve<App>();
    	}
    	return _app;
	}

    public class EmotionMatchItem
    {
    	public bool match;
    	public bool clearMatch=false;
    	public Emotion.Basic emotion;
	}

	/// <summary>
	/// Upper bound is exclusive, per System.Random.Next. A single generator is shared by all
	/// instances.
	/// </summary>
	protected int _GetRandomNumber(int from, int to) 
	{
		if (_rnd==null)
		{
			_rnd = new System.Random();			
		}
		return _rnd.Next(from, to);
	}
}
