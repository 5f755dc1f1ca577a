/*
 * Runs a game that shows one emotion at a time and checks which emotion the player clicks.
 * _InitializeBoard picks a random active emotion that differs from the previous one and shows it
 * either as an avatar list item or as a picture, depending on the level's artifact2Type.
 * EmotionClicked compares the clicked emotion with the shown one, updates the score, broadcasts
 * EmotionMatch to this object and its children, and blocks further clicks through _matchPending.
 * After one second, WaitAndClearMatch broadcasts again with clearMatch set, then either advances
 * or records a failure. The state involved (_currentEmotionType, _levelRemainingAtemptCount,
 * _matchPending, _emi) is shared with GameBehavior.
 */
using Model.Emotion;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIEmotionOneInRow : GameBehavior
{
    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    protected override void _InitializeBoard(bool resetAttemptCount, EmotionsGameService.GameLevel gl)
    {
        // Expects SAPanel/SituationPanel with children "OneInRowItem" and "Image"; each case
        // activates one of them and hides the other.
        Transform sitPanel = transform.Find("SAPanel").Find("SituationPanel");

        // Any other game type only logs an error and leaves the board as it is.
        if (gl.type == EmotionsGameService.GameType.OneInRow)
        {
            GameObject oneInRowGO = sitPanel.Find("OneInRowItem").gameObject;
            GameObject imageGO = sitPanel.Find("Image").gameObject;

            _currentEmotionType = _GenEmotionType(resetAttemptCount);
            int imageNumber = 0;
            int randomIndex = 0;

            switch (gl.artifact2Type)
            {
                case EmotionsGameService.ArtifactType.MojZastupca:
                    {
                        oneInRowGO.SetActive(true);
                        imageGO.SetActive(false);
                        // The avatar cases differ only in the artifact type passed on; the emotion
                        // is built for the App's current gender.
                        oneInRowGO.GetComponent<UIEmotionListItem>().Initialize(Basic.GetEmotion(_GetApp().Gender, _currentEmotionType.ToString()), null, false, EmotionsGameService.ArtifactType.MojZastupca);
                        break;
                    }
                case EmotionsGameService.ArtifactType.Zastupca:
                    {
                        oneInRowGO.SetActive(true);
                        imageGO.SetActive(false);
                        oneInRowGO.GetComponent<UIEmotionListItem>().Initialize(Basic.GetEmotion(_GetApp().Gender, _currentEmotionType.ToString()), null, false, EmotionsGameService.ArtifactType.Zastupca);
                        break;
                    }
                case EmotionsGameService.ArtifactType.EmotionPhotos:
                    {
                        oneInRowGO.SetActive(false);
                        imageGO.SetActive(true);
                        // Chooses a random position in this emotion's photo index list, starting
                        // from position 1, and draws the photo number stored there.
                        randomIndex = _GetRandomNumber(1, _emotionPhotoIndexes[_currentEmotionType].Length);
                        imageNumber = _emotionPhotoIndexes[_currentEmotionType][randomIndex];
                        Debug.Log("imagenr:" + imageNumber);
                        _dss = _GetDrawingServiceSituation();
                        _dss.DrawEmotion(_currentEmotionType, "photos", imageNumber, imageGO);
                        break;
                    }
                case EmotionsGameService.ArtifactType.EmotionCartoons:
                    {
                        oneInRowGO.SetActive(false);
                        imageGO.SetActive(true);
                        // Cartoons choose from position 0 of this emotion's cartoon index list.
                        randomIndex = _GetRandomNumber(0, _emotionCartoonIndexes[_currentEmotionType].Length);
                        imageNumber = _emotionCartoonIndexes[_currentEmotionType][randomIndex];
                        _dss = _GetDrawingServiceSituation();
                        _dss.DrawEmotion(_currentEmotionType, "cartoons", imageNumber, imageGO);
                        break;
                    }
                case EmotionsGameService.ArtifactType.SituationPhotos:
                    {
                        oneInRowGO.SetActive(false);
                        imageGO.SetActive(true);
                        // Situation pictures are numbered from 1, up to the count stored for the
                        // emotion.
                        imageNumber = _GetRandomNumber(1, _situationPhotosCount[_currentEmotionType]);
                        _dss = _GetDrawingServiceSituation();
                        _dss.DrawSituation(_currentEmotionType, "photos", imageNumber, imageGO);
                        break;
                    }
                case EmotionsGameService.ArtifactType.SituationCartoons:
                    {
                        oneInRowGO.SetActive(false);
                        imageGO.SetActive(true);

                        imageNumber = _GetRandomNumber(1, _situationCartoonsCount[_currentEmotionType]);
                        _dss = _GetDrawingServiceSituation();
                        _dss.DrawSituation(_currentEmotionType, "cartoons", imageNumber, imageGO);
                        break;
                    }
            }

            return;
        }
        UnityEngine.Debug.LogError("Unsupported game type:" + gl.type);

    }

    /// <summary>
    /// Keeps the shown emotion as the previous one, then draws again while the new pick equals it.
    /// For example, with active [vesely, smutny] and previous vesely, picks repeat until smutny
    /// comes up. With only one active emotion the loop stops at once, so that emotion repeats. At
    /// least one emotion must be active.
    /// </summary>
    private Type _GenEmotionType(bool resetAttempt)
    {
        _lastEmotionType = _currentEmotionType;

        int randomEmotionIndex = 0;
        do
        {
            randomEmotionIndex = _GetRandomNumber(0, Basic.GetActiveEmotions().Count);
            _currentEmotionType = Basic.GetActiveEmotions()[randomEmotionIndex];
        } while (_currentEmotionType == _lastEmotionType && Basic.GetActiveEmotions().Count > 1);
        return _currentEmotionType;
    }

    /// <summary>
    /// A click while the last answer's result is still shown is ignored.
    /// </summary>
    public void EmotionClicked(Basic emotion)
    {
        // A click while the last answer's result is still shown is ignored.
        if (_matchPending)
        {
            return;
        }
        if (_emi == null)
        {
            // Created once and reused for every answer; the coroutine reads the same object later.
            _emi = new EmotionMatchItem();
        }

        string currentEmotion = _currentEmotionType.ToString();

        _emi.emotion = emotion;
        _emi.clearMatch = false;
        // The check compares the clicked emotion's name with the name of the current emotion type.
        if (emotion.emotion == currentEmotion)
        {
            _emi.match = true;
            // The counter stops at 0 and never goes negative.
            if (_levelRemainingAtemptCount > 0)
            {
                _levelRemainingAtemptCount--;
            }
            _UpdateScorePanel("ok");
        }
        else
        {
            _emi.match = false;
            _UpdateScorePanel("err");
        }
        // clearMatch false tells the receivers to show the result; the receiver on this object is
        // an empty method.
        BroadcastMessage("EmotionMatch", _emi);
        // Set after the broadcast and cleared only by WaitAndClearMatch.
        _matchPending = true;
        StartCoroutine(WaitAndClearMatch());

    }

    public void EmotionMatch(EmotionMatchItem emi)
    {

    }

    public IEnumerator WaitAndClearMatch()
    {
        // After one second, the same item is broadcast again with clearMatch true so receivers
        // remove the result, and then the next round begins.
        yield return new WaitForSeconds(1);
        _matchPending = false;
        _emi.clearMatch = true;
        BroadcastMessage("EmotionMatch", _emi);
        if (_emi.match)
        {
            _AttemptMatch();
        }
        else
        {
            _AttemptFailed();
        }

        _UpdateScorePanel("");
    }

    /// <summary>
    /// When the remaining attempts reach 0, the level goes up unless it is already the last, and
    /// the board is fully reinitialized, so the last level is replayed. Otherwise Initialize(false)
    /// starts a new round on the same level without the reset flag. For example, with 1 attempt
    /// left, a correct answer lowers it to 0 and moves to the next level.
    /// </summary>
    private void _AttemptMatch()
    {
        if (_levelRemainingAtemptCount <= 0)
        {
            if (!_GetEmotionsGameService().IsLastLevel())
            {
                _GetEmotionsGameService().IncLevel();
            }
            Initialize();
        }
        else
        {
            Initialize(false);
        }
        Debug.Log("level remaining atempt count:" + _levelRemainingAtemptCount);
    }

    protected override IEmotionsGameService _GetEmotionsGameService()
    {
        if (_egs == null)
        {
            // Resolved on first use and cached in the shared _egs field.
            _egs = Injector.Resolve<EmotionsGameOneInRowService>();
        }
        return _egs;
    }
}
