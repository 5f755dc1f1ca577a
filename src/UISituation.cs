/*
 * Runs the situations quiz. Initialize builds a list of templates whose situation and emotion are
 * both active. It then picks the first or next template and calls the base Initialize.
 * _InitializeBoard draws the template and resets the emotion list and the answer markers. The
 * emotion list reports its selection through EmotionSelected. ConfirmSelection checks the
 * selection and shows a marker, and one second later WaitAndClearMatch hides it and either
 * advances or calls _AttemptFailed. _ResizeDetail places EmotionsList over the template's spot; it
 * runs one frame after each board setup and after each zoom toggle.
 */
using UnityEngine;
using System.Collections;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UISituation : GameBehavior, IRefreshable
{
    /// <summary>
    /// Templates are kept in the app's situation order. The list is filled only while it is empty,
    /// so later Initialize calls reuse it.
    /// </summary>
    List<UISituationTemplateList.TemplateListItem> _templatesList = new List<UISituationTemplateList.TemplateListItem>();
    /// <summary>
    /// Image scale when zoomed out and when zoomed in. Distances from the image centre grow by
    /// _zoomScaleOn, so the pan targets in OnZoomToggle are multiplied by it too.
    /// </summary>
    float _zoomScaleOff = 1.0f;
    float _zoomScaleOn = 3.0f;

    protected Transform _detail;
    protected Transform _image;
    protected Transform _zoomText;
    protected Transform _zoomButton;

    protected Model.Emotion.Basic _selectedEmotion;
    protected bool _initialized = false;
    protected bool _initializedInfo = false;
    /// <summary>
    /// Stays null until an Initialize call finds templates. The next template is found by this
    /// one's index in _templatesList.
    /// </summary>
    UISituationTemplateList.TemplateListItem _currentTemplate = null;

    /// <summary>
    /// Set by _InitializeBoard. Update consumes it to start ResizeDetailAsync once per board setup.
    /// </summary>
    protected bool _triggerInitiated = false;

    /// <summary>
    /// Local position, on every axis, that the image returns to whenever zoom is reset.
    /// </summary>
    private float _positionOff = 0;
    /// <summary>
    /// ZOOM_IN is the zoom button label while zoomed out, and ZOOM_OUT is the label while zoomed
    /// in.
    /// </summary>
    private const string ZOOM_IN = "\uE091";
    private const string ZOOM_OUT = "\uE092";
    private bool _infoDisplayed = true;
    private bool _zoomed = false;

    /// <summary>
    /// Each getter looks up its child only while its cached field is null.
    /// </summary>
    void Start () {
        this._GetDetailT();
        this._GetImageT();
        this._GetZoomT();
        this._GetZoomB();
    }

    void Update(){
        if (_triggerInitiated)
        {
            StartCoroutine(ResizeDetailAsync());
            _triggerInitiated = false;
        }
    }

    /// <summary>
    /// With resetAtemptCount true, play restarts at the first template; with false, it moves to the
    /// template after the current one. Example: with three templates and the third on screen, index
    /// 3 equals Count, so ShowFinishPopup runs instead of base.Initialize.
    /// </summary>
    public override void Initialize(bool resetAtemptCount = true)
    {
        if (this._templatesList.Count == 0) {
            foreach(string situation in _GetApp().GetOrderedSituationsList()){
                if (!_GetApp().IsActiveSituation(situation)) {
                    Debug.Log("Situation nie je aktivna: " + situation);
                    continue;
                }
                UISituationTemplateList.TemplateListItem tli = _GetApp().GetSituationTemplate(situation);
                string emotion = _GetApp().GetSituationEmotion(tli.Template);
                Model.Emotion.Type emotionT = Model.Emotion.Basic.GetEmotionType(emotion);
                if (!_GetApp().IsActiveEmotion(emotionT)){
                    Debug.Log("Emotion nie je aktivna: " + emotion);
                    continue;
                }
                this._templatesList.Add(tli);
            }
        }

        // The getters run again so the transforms are cached even if Initialize runs before Start.
        this._GetDetailT();
        this._GetImageT();
        this._GetZoomT();
        this._GetZoomB();

        // With no usable template, nothing is drawn and base.Initialize is not called.
        if (this._templatesList.Count == 0)
        {
            return;
        }

        // A zoomed image is reset first, because OnZoomToggle with _zoomed set restores the scale,
        // the position and the label.
        if (_zoomed) {
            this.OnZoomToggle();
        }

        this.GetComponentInChildren<UIEmotionsList>().Initialize();
        if (resetAtemptCount)
        {
            // When _errorLimitFlag is set, a restart stops here, before any template is chosen or
            // base.Initialize runs.
            if (this._errorLimitFlag)
            {
                return;
            }
            this._currentTemplate = this._templatesList[0];
        }
        else
        {
            if (this._currentTemplate == null)
            {
                this._currentTemplate = this._templatesList[0];
            }
            else
            {
                // IndexOf returns -1 when the current template is no longer in the list; index
                // then becomes 0 and the first template is chosen.
                int index = this._templatesList.IndexOf(this._currentTemplate);
                index++;
                if (index == this._templatesList.Count) {
                    this.ShowFinishPopup();
                    return;
                }
                else
                {
                    if (index >= 0 && index < this._templatesList.Count)
                    {
                        this._currentTemplate = this._templatesList[index];
                    }
                }
            }
        }

        // _emi is created once and reused for every answer on every board.
        if (_emi == null) {
            _emi = new EmotionMatchItem();
        }
        base.Initialize(resetAtemptCount);
    }

    /// <summary>
    /// Draws the current template for the app's gender into Image. It then sets up the emotions
    /// scroll snap, hides the answer markers, schedules the resize, plays the template audio and
    /// opens the info panel with the template text.
    /// </summary>
    protected override void _InitializeBoard(bool resetAttemptCount, EmotionsGameService.GameLevel gl)
    {
        if (this._currentTemplate == null) {
            return;
        }

        this._zoomText.GetComponent<Text>().text = ZOOM_IN;

        string gender = _GetApp().Gender;
        GameObject situationGO = this._image.gameObject;
        DrawingServiceSituation dss = Injector.Resolve<DrawingServiceSituation>();
        dss.DrawSituationDetail(_currentTemplate, gender, situationGO);

        // SimpleScrollSnap.Initialize runs only for the first board; later boards call ReSetup on
        // the same component.
        if (!this._initialized)
        {
			this._image.Find("EmotionsList").GetComponent<SimpleScrollSnap> ().Initialize ();
			this._initialized = true;
        }
        else
        {
            this._image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().ReSetup();
        }

        // Setting clearMatch makes SituationMatch hide both markers left from the previous answer.
        _emi.clearMatch = true;
        this.SituationMatch(_emi);
        _triggerInitiated = true;

        // Audio plays only when the template name is non-empty.
        if (_currentTemplate.Template != null && _currentTemplate.Template.Length > 0)
        {
            AudioUtil.PlaySituationTemplateAudioClip(_currentTemplate.Template);
        }

        // Arms the delayed zoom that OnInfoToggle runs on the first close of the info panel for
        // this board.
        _initializedInfo = true;

        this._detail.Find("InfoPanel").Find("Panel").Find("Text").GetComponent<Text>().text = _currentTemplate.Text;
        this.ShowInfoToggle(true);
    }

    public IEnumerator ResizeDetailAsync(){
        // The resize is deferred to the end of the frame, so the Detail size is read after this
        // frame's updates rather than inside _InitializeBoard.
        yield return new WaitForEndOfFrame();
        if (this._currentTemplate != null)
        {
            this._ResizeDetail();
            this._image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().ReSetup();
        }
    }

    /// <summary>
    /// Receives the emotion that the emotion list sends upward from Changed. ConfirmSelection uses
    /// the last one received.
    /// </summary>
    public void EmotionSelected(Model.Emotion.Basic emotion){
        this._selectedEmotion = emotion;
    }

    /// <summary>
    /// Nothing happens until the emotion list has reported a selection, nor while the last
    /// answer's result is shown.
    /// </summary>
    public virtual void ConfirmSelection(){
        if (this._selectedEmotion == null || this._matchPending) {
            return;
        }

        // With clearMatch false, the match flag decides which single marker SituationMatch shows.
        this._emi.clearMatch = false;
        this._emi.emotion = this._selectedEmotion;
        // Compares the emotion name stored for the template with the name of the selected emotion.
        // The score panel is then passed "ok" or "err".
        if (_GetApp().GetSituationEmotion(this._currentTemplate.Template) == this._selectedEmotion.emotion)
        {
            this._emi.match = true;
            this._UpdateScorePanel("ok");
        }
        else {
            this._emi.match = false;
            this._UpdateScorePanel("err");
        }
        this.SituationMatch(this._emi);

        // _matchPending blocks further confirmations until WaitAndClearMatch ends the one-second
        // display.
        this._matchPending = true;
        StartCoroutine(this.WaitAndClearMatch());
    }

    /// <summary>
    /// After one second it hides the markers. A match then advances through _AttemptMatch, which
    /// calls Initialize(false); a miss goes to _AttemptFailed. The score panel is passed an empty
    /// string last.
    /// </summary>
    public IEnumerator WaitAndClearMatch() {
        yield return new WaitForSeconds(1f);
        this._matchPending = false;
        this._emi.clearMatch = true;
        this.SituationMatch(this._emi);
        if (this._emi.match)
        {
            this._AttemptMatch();
        }
        else
        {
            this._AttemptFailed();
        }
        this._UpdateScorePanel("");
    }

    /// <summary>
    /// Marker children are looked up on each call and skipped when absent. Cleared hides both
    /// markers, a match shows only EmotionOK, and a miss shows only EmotionFail.
    /// </summary>
    private void SituationMatch(EmotionMatchItem emi)
    {
        Transform _emotionOK = this._detail.Find("EmotionOK");
        Transform _emotionFail = this._detail.Find("EmotionFail");

        if (emi.clearMatch)
        {
            if (_emotionOK != null)
            {
                _emotionOK.gameObject.SetActive(false);
            }
            if (_emotionFail != null)
            {
                _emotionFail.gameObject.SetActive(false);
            }
        }
        else
        {
            if (emi.match)
            {
                if (_emotionOK != null)
                {
                    _emotionOK.gameObject.SetActive(true);
                }
                if (_emotionFail != null)
                {
                    _emotionFail.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_emotionOK != null)
                {
                    _emotionOK.gameObject.SetActive(false);
                }
                if (_emotionFail != null)
                {
                    _emotionFail.gameObject.SetActive(true);
                }
            }
        }
    }

    private void _AttemptMatch() {
        this.Initialize(false);
    }

    /// <summary>
    /// The four getters lazily cache SAPanel/Detail, Detail/Image, SAPanel/Navi/ButtonZoom/Text and
    /// ButtonZoom. Once a field is set, it is not looked up again.
    /// </summary>
    protected Transform _GetDetailT() {
        if (this._detail == null)
        {
            this._detail = this.transform.Find("SAPanel").Find("Detail");
        }
        return this._detail;
    }

    protected Transform _GetImageT() {
        if (this._image == null)
        {
            this._image = this._GetDetailT().Find("Image");
        }
        return this._image;
    }

    protected Transform _GetZoomT()
    {
        if (this._zoomText == null)
        {
            this._zoomText = this.transform.Find("SAPanel").Find("Navi").Find("ButtonZoom").Find("Text");
        }
        return this._zoomText;
    }

    protected Transform _GetZoomB()
    {
        if (this._zoomButton == null)
        {
            this._zoomButton = this.transform.Find("SAPanel").Find("Navi").Find("ButtonZoom");
        }
        return this._zoomButton;
    }

    /// <summary>
    /// Flips the info panel. The first close after a board setup also toggles zoom with showDelay
    /// set. Clearing _initializedInfo means later closes only hide the panel.
    /// </summary>
    public void OnInfoToggle()
    {
        bool wasInfoDisplayed = this._infoDisplayed;
        this._infoDisplayed = !this._infoDisplayed;

        this.ShowInfoToggle(this._infoDisplayed);

        if (wasInfoDisplayed && this._initializedInfo)
        {
            this.OnZoomToggle(true);
            this._initializedInfo = false;
        }
    }

    /// <summary>
    /// Also syncs _infoDisplayed, so the next OnInfoToggle flips from the state shown here.
    /// </summary>
    public void ShowInfoToggle(bool visible)
    {
        this._infoDisplayed = visible;
        this._detail.Find("InfoPanel").gameObject.SetActive(visible);
    }

    /// <summary>
    /// The zoom-in target pans the image opposite to the list's offset from the image centre, times
    /// _zoomScaleOn. Example: image at (0,0) sized 1000x700 gives iX 500 and iY 350; list at
    /// (600,-200) sized 100x133 gives eX 650 and eY 266.5; the target is (-450, -250.5).
    /// </summary>
    public void OnZoomToggle(bool showDelay = false)
    {
        RectTransform imageRt = this._image.GetComponent<RectTransform>();
        if (!this._zoomed)
        {
            RectTransform emotionListRt = this._image.Find("EmotionsList").GetComponent<RectTransform>();

            float iX = imageRt.anchoredPosition.x + imageRt.rect.width/2;
            float iY = imageRt.anchoredPosition.y + imageRt.rect.height/2;
            float eX = emotionListRt.anchoredPosition.x + emotionListRt.rect.width/2;
            // The list's y is negated because _ResizeDetail places it from the top edge.
            float eY = (-1*emotionListRt.anchoredPosition.y) + emotionListRt.rect.height/2;

            // The animation starts from the unzoomed scale and the rest position, whatever the
            // transform held before.
            imageRt.localScale = new Vector3(this._zoomScaleOff, this._zoomScaleOff, this._zoomScaleOff);
            imageRt.localPosition = new Vector3(this._positionOff, this._positionOff, this._positionOff);
            StartCoroutine(this.ShowPositionEmotions(imageRt, imageRt.localPosition, (this._zoomScaleOn * (iX - eX)), (-1 * (this._zoomScaleOn * (iY - eY))), this._zoomScaleOff, this._zoomScaleOn, showDelay));
            this._zoomText.GetComponent<Text>().text = ZOOM_OUT;
        }
        else
        {
            imageRt.localScale = new Vector3(this._zoomScaleOff, this._zoomScaleOff, this._zoomScaleOff);
            imageRt.localPosition = new Vector3(this._positionOff, this._positionOff, this._positionOff);

            this._zoomText.GetComponent<Text>().text = ZOOM_IN;
        }

        // The flag flips after either branch. OnScreenSizeChanged then refits EmotionsList and
        // re-sets up the scroll snap.
        this._zoomed = !this._zoomed;
        this.OnScreenSizeChanged(null);
    }

    /// <summary>
    /// Hides the zoom and confirm buttons and shows them again once the pan has ended. With
    /// showDelay, it also waits for the panel tour, which runs alongside the pan.
    /// </summary>
    public IEnumerator ShowPositionEmotions(RectTransform rt, Vector3 oldPosition, float newPositionX, float newPositionY, float oldZoom, float newZoom, bool showDelay) {
        this._zoomButton.gameObject.SetActive(false);
        this._detail.Find("ConfirmSelection").gameObject.SetActive(false);
        Coroutine pos = StartCoroutine(this.ShowPosition(rt, oldPosition, newPositionX, newPositionY, oldZoom, newZoom, showDelay));

        if (showDelay)
        {
            Coroutine emos = StartCoroutine(this.ShowEmotions(showDelay));
            yield return emos;
        }

        yield return pos;
        
        this._zoomButton.gameObject.SetActive(true);
        this._detail.Find("ConfirmSelection").gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves in 90 equal steps about 0.01 s apart, towards targets on either side; the loop ends once
    /// x, y and scale all reach their targets, which are then set exactly.
    /// </summary>
    public IEnumerator ShowPosition(RectTransform rt, Vector3 oldPosition, float newPositionX, float newPositionY, float oldZoom, float newZoom, bool showDelay) {
        float x = oldPosition.x;
        float y = oldPosition.y;
        float diffX = newPositionX - x;
        float diffY = newPositionY - y;
        // With a 1 to 3 zoom, diffScale is 2, so each tick adds 2/90 to the scale while the
        // position moves 1/90 of its distance.
        float diffScale = Math.Abs(oldZoom - newZoom);
        float step = 90;

        if (showDelay)
        {
            yield return new WaitForSeconds(1.5f);
        }

        // Remaining distance times full distance stays positive only while the target is still
        // ahead, in either direction. Example: from x 0 to -450, at x -100 the product
        // (-350)*(-450) is positive, so the loop continues.
        while ((newPositionX - x) * diffX > 0 || (newPositionY - y) * diffY > 0 || oldZoom < newZoom) {
            // Overshoot from the last increment is clamped before the values are applied.
            if ((y - newPositionY) * diffY > 0) {
                y = newPositionY;
            }
            if ((x - newPositionX) * diffX > 0) {
                x = newPositionX;
            }
            if (oldZoom > newZoom)
            {
                oldZoom = newZoom;
            }
            rt.localPosition = new Vector3(x, y, 0);
            rt.localScale = new Vector3(oldZoom, oldZoom, oldZoom);
            yield return new WaitForSeconds(0.01f);
            x += diffX/step;
            y += diffY/step;
            oldZoom += diffScale/step;
        }   
        rt.localPosition = new Vector3(newPositionX, newPositionY, 0);
        rt.localScale = new Vector3(newZoom, newZoom, newZoom);
    }

    /// <summary>
    /// Steps the scroll snap forward once per panel, half a second apart, then returns to the panel
    /// that was current at the start. With showDelay, it first waits the same 1.5 s as
    /// ShowPosition.
    /// </summary>
    public IEnumerator ShowEmotions(bool showDelay){
        SimpleScrollSnap sRt = this._detail.Find("Image").Find("EmotionsList").GetComponent<SimpleScrollSnap>();
        int current = sRt.CurrentPanel;
        if (showDelay)
        {
            yield return new WaitForSeconds(1.5f);
        }
        for (int i = 0; i < sRt.Panels.Length; i++) {
            sRt.GoToNextPanel();
            yield return new WaitForSeconds(0.5f);
        }
        sRt.GoToPanel(current);
    }

    /// <summary>
    /// Fits a 1200x848 area inside Detail without stretching and centres it on the spare axis. The
    /// template's position and width are scaled by the same factor. Example: for a 1000x1000
    /// Detail, the ratio 1 is below 1200/848≈1.415, giving width 1000, height≈706.7, yShift≈146.7
    /// and factor≈0.833.
    /// </summary>
    protected void _ResizeDetail() {
        float aspektRatioSit = (float)1200 / 848;

        float detailHolsta = this._detail.GetComponent<RectTransform>().rect.width;
        float detailVyska = this._detail.GetComponent<RectTransform>().rect.height;
        float aspektRatioDet = detailHolsta / detailVyska;

        Debug.Log("image left: " + this._image.GetComponent<RectTransform>().rect.ToString());

        float sHeight;
        float sWidth;
        float xShift;
        float yShift;
        float s_Ration;

        if (aspektRatioDet < aspektRatioSit)
        {
            sWidth = detailHolsta;
            sHeight = sWidth * 848 / 1200;
            xShift = 0;
            yShift = (detailVyska - sHeight) / 2;
            s_Ration = detailHolsta / 1200;
        }
        else
        {
            sHeight = detailVyska;
            sWidth = sHeight * 1200 / 848;
            xShift = (detailHolsta - sWidth) / 2;
            yShift = 0;
            s_Ration = detailVyska / 848;
        }
        // ked je aspektRatioDet < aspektRatioSit tak
        // Shiftfaktor pre prepocet bude holsta_detailu/HOLST_SITUACIE
        // toto sa aplikuje na x, y, a na novu sirku

        float x;
        float y;
        float x_holst;
        
        // Gender "on" uses the On* template fields; any other value uses the Ona* fields.
        if (GameBehavior._GetApp().Gender == "on")
        {
            x = xShift + (this._currentTemplate.OnPosX * s_Ration);
            y = yShift + (this._currentTemplate.OnPosY * s_Ration);
            x_holst = (this._currentTemplate.OnNovaSirka * s_Ration);
        }
        else
        {
            x = xShift + this._currentTemplate.OnaPosX * s_Ration;
            y = yShift + this._currentTemplate.OnaPosY * s_Ration;
            x_holst = (this._currentTemplate.OnaNovaSirka * s_Ration);
        }

        // The list height is 4/3 of its width. Example: a template width of 240 at factor 0.833
        // gives 200 wide by about 266.7 high.
        float y_holst = x_holst * 4 / 3;

        RectTransform _eList = this._image.Find("EmotionsList").GetComponent<RectTransform>();
        // The insets are measured from the parent's left and top edges, so y grows downward.
        _eList.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, x, x_holst);
        _eList.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, y, y_holst);
    }

    /// <summary>
    /// The argument is ignored. Without a template there is nothing to refit.
    /// </summary>
    public void OnScreenSizeChanged(object message) {
        if (this._currentTemplate != null)
        {
            this._ResizeDetail();
            this._image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().ReSetup();
        }
    }

    /// <summary>
    /// SituationsGameService is resolved on first use and cached in _egs.
    /// </summary>
    override protected IEmotionsGameService _GetEmotionsGameService() {
		if (_egs != null)
		{
			return _egs;
		}
		_egs = Injector.Resolve<SituationsGameService>();
		return _egs;
    }

	/// <summary>
	/// Re-runs Initialize with its default reset, which restarts from the first template, and
	/// always returns true.
	/// </summary>
	public bool RefreshContent(){
		this.Initialize ();
		return true;
	}

    public void SetNeedRefresh()
    {
    }
}
