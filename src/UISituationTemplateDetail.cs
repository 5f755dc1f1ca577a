/*
 * Shows one situation template as a picture with a scroll-snap list of emotions placed over it.
 * The emotion the user picks is checked against the one App stores for that template. Initialize
 * draws the picture for the current gender, resets zoom and the feedback marks, and sets
 * _triggerInitiated. The next Update starts a coroutine that positions the emotion list once
 * layout has run; screen-size changes and zoom toggles run the same positioning. Child transforms
 * are found by name under SAPanel and cached by the _Get…T helpers.
 */
using System.Collections;
using DanielLochner.Assets.SimpleScrollSnap;
using Model.Emotion;
using UnityEngine;
using UnityEngine.UI;

public class UISituationTemplateDetail : MonoBehaviour, IScreenChangeHandler
{
    protected Transform _detail;
    protected Transform _image;
    protected Transform _zoomText;
    protected bool _initialized = false;
    protected Basic _selectedEmotion;
    protected bool _triggerInitiated;
    private float _zoomScale = 3;
    protected const string ZOOM_IN = "\uE091";
    protected const string ZOOM_OUT = "\uE092";
    protected UISituationTemplateList.TemplateListItem _templateItem;
    
    private void Start()
    {
        // Caches the transforms; Initialize calls the same helpers in case it runs before Start.
        _GetDetailT();
        _GetImageT();
        _GetZoomT();
    }

    void Update()
    {
        // The resize is handed from Initialize to a coroutine started here, so it runs after
        // layout has given the detail rect its size.
        if (_triggerInitiated)
        {
            StartCoroutine(ResizeDetailAsync());
            _triggerInitiated = false;
        }
    }

    public virtual void Initialize(UISituationTemplateList.TemplateListItem templateItem)
    {
        _selectedEmotion = null;
        _templateItem = templateItem;
        _GetDetailT();
        _GetImageT();
        _GetZoomT();
        // Each template opens unzoomed at scale 1.
        _zoomText.GetComponent<Text>().text = ZOOM_IN;
        _image.localScale = new Vector3(1, 1, 1);
        _zoomed = false;
        string gender = Injector.Resolve<App>().Gender;
        GameObject image = _image.gameObject;
        Injector.Resolve<DrawingServiceSituation>().DrawSituationDetail(templateItem, gender, image);
        // The scroll-snap gets Initialize only the first time; later templates reuse it through
        // ReSetup.
        if (!_initialized)
        {
            _image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().Initialize();
            _initialized = true;
        }
        else
        {
            _image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().ReSetup();
        }
        HideOKFail();
        _triggerInitiated = true;
        _detail.Find("InfoPanel").Find("Panel").Find("Text").GetComponent<Text>().text = templateItem.Text;
        // Each new template opens with its info panel shown.
        _infoDisplayed = false;
        OnInfoToggle();
    }

    public IEnumerator ResizeDetailAsync()
    {
        // Waiting for end of frame lets the layout pass finish, so _ResizeDetail reads the final
        // rect of the detail panel.
        yield return new WaitForEndOfFrame();
        if (_templateItem != null)
        {
            _ResizeDetail();
            _image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().ReSetup();
        }
    }
    
    public void EmotionSelected(Basic emotion)
    {
        _selectedEmotion = emotion;
    }

    public virtual void ConfirmSelection()
    {
        if (_selectedEmotion == null)
        {
            return;
        }

        // A correct pick shows the OK mark, which stays until HideOKFail next runs. A wrong pick
        // shows the fail mark for 1.5 seconds. Nothing happens until an emotion has been picked.
        if (_GetApp().GetSituationEmotion(_templateItem.Template) == _selectedEmotion.emotion)
        {
            StartCoroutine(ShowOK());
        }
        else
        {
            StartCoroutine(ShowFail());
        }
    }

    #region GetMethods

    /// <summary>
    /// Each lookup caches its transform on first call, so Start and Initialize can call them in
    /// either order.
    /// </summary>
    protected Transform _GetDetailT()
    {
        if (_detail == null)
        {
            _detail = transform.Find("SAPanel").Find("Detail");
        }
        return _detail;
    }
    
    protected Transform _GetImageT()
    {   
        if (_image == null)
        {
            _image = _GetDetailT().Find("Image");
        }
        return _image;
    }
    
    protected Transform _GetZoomT()
    {   
        if (_zoomText == null)
        {
            _zoomText = transform.Find("SAPanel").Find("Navi").Find("ButtonZoom").Find("Text");
        }
        return _zoomText;
    }
    #endregion

    #region UIStuff
    public virtual IEnumerator ShowOK()
    {
        _detail.Find("EmotionOK").gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
    }
    
    public IEnumerator ShowFail()
    {
        _detail.Find("EmotionFail").gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        HideOKFail();
    }

    public void HideOKFail()
    {
        _detail.Find("EmotionOK").gameObject.SetActive(false);
        _detail.Find("EmotionFail").gameObject.SetActive(false);
    }

    public void OnInfoToggle()
    {
        _infoDisplayed = !_infoDisplayed;
        _detail.Find("InfoPanel").gameObject.SetActive(_infoDisplayed);
    }

    public void OnZoomToggle()
    {
        // Scales the image by 3 on every axis or back to 1 and switches the button glyph. It then
        // repositions the emotion list for the new scale.
        RectTransform imageRT = _image.GetComponent<RectTransform>();
        
        if (!_zoomed)
        {
            imageRT.localScale = new Vector3(_zoomScale, _zoomScale, _zoomScale);
            _zoomText.GetComponent<Text>().text = ZOOM_OUT;
        }
        else
        {
            imageRT.localScale = new Vector3(1, 1, 1);
            _zoomText.GetComponent<Text>().text = ZOOM_IN;
        }

        _zoomed = !_zoomed;
        OnScreenSizeChanged(null);
    }

    private bool _infoDisplayed;
    private bool _zoomed;
    
    protected void _ResizeDetail()
    {
        // The picture is treated as a 1200×848 design and fitted to the Detail rect by width or by
        // height, keeping that ratio. StdW converts design pixels into rect units.
        float ratio = 1200F / 848F;
        float cW = _detail.GetComponent<RectTransform>().rect.width;
        float cH = _detail.GetComponent<RectTransform>().rect.height;
        float cRatio = cW / cH;
        Debug.Log("image left:" + _image.GetComponent<RectTransform>().rect);
        float detailW;
        float detailH;
        float detailLeft;
        float detailBottom;
        float StdW;
        // The branch tests against the picture's own ratio, 1200/848, so the fitted picture never
        // overflows the rect.
        if (cRatio < ratio)
        {
            // For example, a 600×600 rect has ratio 1, below 1.415, so the width is fitted:
            // detailW 600, detailH 424, detailBottom 88, StdW 0.5.
            detailW = cW;
            detailH = detailW * 848.0F / 1200.0F;
            detailLeft = 0;
            detailBottom = (cH - detailH) / 2;
            StdW = cW / 1200;
        }
        else
        {
            detailH = cH;
            detailW = detailH * 1200.0F / 848.0F;
            detailLeft = (cW - detailW) / 2;
            detailBottom = 0;
            StdW = cH / 848;
        }

        float emotionListLeft;
        float emotionListBottom;
        float emotionListW;
        // The template stores separate list placement for the "on" gender and for every other
        // value. Values are in design pixels, scaled by StdW and offset by the letterbox margin;
        // OnPosX 100 with StdW 0.5 and left 0 gives 50.
        if (_GetApp().Gender == "on")
        {
            emotionListLeft = detailLeft + _templateItem.OnPosX * StdW;
            emotionListBottom = detailBottom + _templateItem.OnPosY * StdW;
            emotionListW = _templateItem.OnNovaSirka * StdW;
        }
        else
        {
            emotionListLeft = detailLeft + _templateItem.OnaPosX * StdW;
            emotionListW = _templateItem.OnaNovaSirka * StdW;
            emotionListBottom = detailBottom + _templateItem.OnaPosY * StdW;
        }
        // The list is always taller than wide by 4/3; a width of 60 gives a height of 80.
        float emotionListH = emotionListW * 4 / 3F;

        var emotionList = _image.Find("EmotionsList").GetComponent<RectTransform>();
        // Insets are applied against the Image parent, using offsets measured from the Detail
        // rect.
        emotionList.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, emotionListLeft, emotionListW);
        emotionList.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, emotionListBottom, emotionListH);
    }
    #endregion
    
    public void OnScreenSizeChanged(object message)
    {
        // Does nothing until a template has been set, so size events before the first Initialize
        // are ignored.
        if (_templateItem != null)
        {
            _ResizeDetail();
            _image.Find("EmotionsList").GetComponent<SimpleScrollSnap>().ReSetup();
        }
    }

    protected App _app = null;

    protected App _GetApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }

        return _app;
    }
}
