/*
 * Controls the loto and pexeso games. _InitializeBoard shows the board that matches the level type
 * and initializes it. Items report clicks to SetClickedItem: the first click selects an item, and
 * the second compares the two emotion names, shows the marks and updates the score. A coroutine
 * then waits 0.5 s for loto or 1.5 s for pexeso, and afterwards either clears the marks on a miss
 * or removes the pair, lowering the board count and moving to the next level when the board is
 * empty. The selection fields are static, shared across instances, and reset by Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Model.Emotion;

public class UIEmotionsGame : GameBehavior, IRefreshable
{
    /// <summary>
    /// This setting chooses the game service; the level's own type chooses which board is shown.
    /// </summary>
    public EmotionsGameService.GameType GameType;
    public Transform LotoBoard;
    public Transform PexesoBoard;


    protected static ISelectableEmotionItem firstSelectedEmotion;
    protected static ISelectableEmotionItem secondSelectedEmotion;
    private static EmotionsGameService.GameLevel _currentGameLevel;
    private static bool _isLocked;

    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void Initialize(bool resetAtemptCount = true)
    {
        // Clears any half-chosen pair from the previous board before the new one is built.
        firstSelectedEmotion = null;
        secondSelectedEmotion = null;
        base.Initialize(resetAtemptCount);
    }

    protected override void _InitializeBoard(bool resetAttemptCount, EmotionsGameService.GameLevel gl)
    {
        _currentGameLevel = gl;

        // Each branch hides the other board if one is assigned, but needs its own board to be
        // assigned.
        if (gl.type == EmotionsGameService.GameType.Loto)
        {
            if (PexesoBoard != null)
            {
                PexesoBoard.gameObject.SetActive(false);
            }
            LotoBoard.gameObject.SetActive(true);
            LotoBoard.gameObject.GetComponent<UIEmotionsLotoList>().Initialize(gl);
            return;
        } else if (gl.type == EmotionsGameService.GameType.Pexeso)
        {
            if (LotoBoard != null)
            {
                LotoBoard.gameObject.SetActive(false);
            }
            PexesoBoard.gameObject.SetActive(true);
            PexesoBoard.gameObject.GetComponent<UIEmotionsPexesoList>().Initialize(gl);
            return;
        }
        else
        {
            Debug.LogError("unsupported game type:" + gl.type);
        }
    }

    public void SetClickedItem(ISelectableEmotionItem emotion)
    {
        // Skips items that are selected or still show a mark. This covers a second click on the
        // first pick and, in pexeso, matched cards that stay face up with their marks.
        if (emotion.IsSelected()||emotion.IsShowingMatch())
        {
           
            return;
        }
        if (firstSelectedEmotion == null)
        {
            firstSelectedEmotion = emotion;
            firstSelectedEmotion.ClearMatch();
            firstSelectedEmotion.Select(true);
            return;
        }


        secondSelectedEmotion = emotion;
        secondSelectedEmotion.Select(true);
        _isLocked = true;
        bool clearMatch = false;
        // Items match by emotion name alone, so for example a photo and a cartoon of "vesely" form
        // a pair.
        if (firstSelectedEmotion.GetEmotion().emotion == secondSelectedEmotion.GetEmotion().emotion)
        {
            firstSelectedEmotion.ShowMatch(true);
            secondSelectedEmotion.ShowMatch(true);
            secondSelectedEmotion.Select(true);

            _UpdateScorePanel("ok");
        }
        else
        {
            firstSelectedEmotion.ShowMatch(false);
            // On a miss both items are deselected at once, but their marks stay until the
            // coroutine clears them.
            firstSelectedEmotion.Select(false);
            secondSelectedEmotion.ShowMatch(false);
            secondSelectedEmotion.Select(false);
            clearMatch = true;
            _UpdateScorePanel("err");

        }

        // The pair is passed as arguments because the static fields are cleared on the next lines;
        // the parameters shadow those fields.
        StartCoroutine(_WaitForWhile(clearMatch, firstSelectedEmotion, secondSelectedEmotion));


        // Clearing the fields now lets the next click start a new pair while the coroutine is
        // still waiting.
        firstSelectedEmotion = null;
        secondSelectedEmotion = null;
    }

    private IEnumerator _WaitForWhile(bool clearMatch , ISelectableEmotionItem firstSelectedEmotion, ISelectableEmotionItem secondSelectedEmotion)
    {
        if (_currentGameLevel.type == EmotionsGameService.GameType.Loto)
        {
            yield return new WaitForSeconds(0.5f);
        } else
        {
            yield return new WaitForSeconds(1.5f);
        }
        if (clearMatch)
        {
            // ClearMatch hides the marks, and on pexeso cards it also turns them face down again.
            firstSelectedEmotion.ClearMatch();
            secondSelectedEmotion.ClearMatch();
            _AttemptFailed();
        }
        else
        {
            bool isBoardEmpty = false;
            if (_currentGameLevel.type == EmotionsGameService.GameType.Loto)
            {
                // Loto items are deactivated; matched pexeso cards stay visible face up.
                firstSelectedEmotion.FadeOut();
                secondSelectedEmotion.FadeOut();
                // Each found pair lowers the board's count by 2, and the board reports when it is
                // empty.
                LotoBoard.GetComponent<UIEmotionsLotoList>().DecreaseBoardCountByCount(2);
                isBoardEmpty = LotoBoard.GetComponent<UIEmotionsLotoList>().IsBoardEmpty();
            } else if (_currentGameLevel.type == EmotionsGameService.GameType.Pexeso)
            {
                PexesoBoard.GetComponent<UIEmotionsPexesoList>().DecreaseBoardCountByCount(2);
                isBoardEmpty = PexesoBoard.GetComponent<UIEmotionsPexesoList>().IsBoardEmpty();
            } else
            {
                Debug.LogError("Invpid game type:"+_currentGameLevel.type);
            }

            if (isBoardEmpty)
            {
                // Moves to the next level, then RefreshContent calls Initialize to build that
                // level's board.
                _GetEmotionsGameService().IncLevel();
                RefreshContent();
            }
        }
        _UpdateScorePanel("");
    }

    protected override IEmotionsGameService _GetEmotionsGameService()
    {
        // The service is resolved again on every call, based on the GameType field; any other
        // value falls back to the generic EmotionsGameService.
        if (GameType == EmotionsGameService.GameType.Loto)
        {
            _egs = Injector.Resolve<EmotionsGameLotoService>();
        } else if (GameType == EmotionsGameService.GameType.Pexeso)
        {
            _egs = Injector.Resolve<EmotionsGamePexesoService>();
        } else
        {
            _egs = Injector.Resolve<EmotionsGameService>();
        }
      
        return _egs;
    }


    public bool RefreshContent()
    {
        Initialize();
        return true;
    }

    public void SetNeedRefresh()
    {
    }

}
