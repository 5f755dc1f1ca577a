/*
 * Shows one emotion as a Unity UI item: it holds a Basic emotion model, writes a gendered label
 * into its child Text, and asks DrawingServiceEmotion to draw the picture chosen by the artifact
 * type. Both Initialize overloads set the emotion and the medium flag and then share _initialize,
 * which reads the label table and dispatches the draw call. The body-part index dictionary is
 * either taken from the given emotion or, in the string overload, passed into a newly built Basic.
 * The App instance is resolved once and kept in a static field shared by every item of this class
 * and its subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Model.Emotion;

public class UIEmotionItem : MonoBehaviour
{

    protected string _emotionName = "";
    /// <summary>
    /// Static, so one value for all items; UIEmotionItemEdit.InitEdit sets it and HandleSaveEvent
    /// uses it as the key to save under.
    /// </summary>
    protected static string _editEmotionName = "";

    protected Basic _emotion;
    protected bool _mediumVariant = false;

    protected Button.ButtonClickedEvent _buttonClick;

    protected EmotionsGameService.ArtifactType _type;

    /// <summary>
    /// Default indexes for each body part, all 0. The Basic overload of Initialize replaces this
    /// whole dictionary with the emotion's own, while the string overload hands this one to the new
    /// Basic.
    /// </summary>
    protected Dictionary<string, int> _bodyPartIndex = new Dictionary<string, int>
    {
        {"hlava", 0},
        {"vlasy", 0},
        {"obocie_celo", 0},
        {"oci_nos", 0},
        {"usta_brada", 0}
    };
    protected static Dictionary<string, int> _imageMaxIndex = new Dictionary<string, int>
    {
        {"hlava", 4},
        {"vlasy", 4},
        {"obocie_celo", 4},
        {"oci_nos", 4},
        {"usta_brada", 4}
    };
    /// <summary>
    /// Labels keyed by emotion name: element 0 is used when gender is "on", element 1 for any other
    /// gender. A name missing here makes _initialize throw KeyNotFoundException.
    /// </summary>
    protected static Dictionary<string, string[]> _labels = new Dictionary<string, string[]>
    {
        {"nahnevany", new string[]{"NAHNEVANÝ", "NAHNEVANÁ"} },
        {"vesely", new string[]{"VESELÝ", "VESELÁ"} },
        {"vystraseny", new string[]{"VYSTRAŠENÝ", "VYSTRAŠENÁ"}},
        {"smutny", new string[]{"SMUTNÝ", "SMUTNÁ"}},
        {"prekvapeny", new string[]  {"PREKVAPENÝ", "PREKVAPENÁ"}},
        {"spokojny", new string[]{"SPOKOJNÝ","SPOKOJNÁ"} }
        };

    protected static App _app;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayEmotion()
    {
        // PlayEmotion called before any Initialize does nothing, because _emotion is still null.
        if (_emotion!=null)
        AudioUtil.PlayEmotionAudioClip(_emotion, this);
    }

    public virtual void Initialize(Basic emotion, Button.ButtonClickedEvent buttonClick = null, bool mediumVariant=false, 
        EmotionsGameService.ArtifactType itemType = EmotionsGameService.ArtifactType.MojZastupca)
    {
        _emotion = emotion;
        _mediumVariant = mediumVariant;

        _bodyPartIndex = emotion.GetBodyPartIndex();
        _initialize(buttonClick, itemType);
    }

    public void Initialize(string emotionName, Button.ButtonClickedEvent buttonClick = null, bool mediumVariant = false,
        EmotionsGameService.ArtifactType itemType = EmotionsGameService.ArtifactType.MojZastupca)
    {
        // The gender comes from the App, not from a parameter, so the item always matches the
        // currently chosen gender.
        _emotion = new Basic(_GetApp().Gender, emotionName, _bodyPartIndex);
        _mediumVariant = mediumVariant;

        _initialize(buttonClick, itemType);
    }

    protected void _initialize(Button.ButtonClickedEvent buttonClick, EmotionsGameService.ArtifactType itemType)
    {
        _type = itemType;
        _emotionName = _emotion.emotion;
        _buttonClick = buttonClick;

        // Passing true also finds a Text on an inactive child.
        Text txt = GetComponentInChildren<Text>(true);
        // For example, gender "ona" gives index 1, so a "vesely" item shows "VESELÁ".
        int genderIndex = _emotion.gender == "on" ? 0 : 1;
        txt.text = _labels[_emotionName][genderIndex];
        DrawingServiceEmotion dse = Injector.Resolve<DrawingServiceEmotion>();

        // Cartoons and Photos draw on this whole object by emotion name; both avatar types draw
        // into the child "EmotionImage" using the body-part indexes and the medium flag. Any other
        // artifact type draws nothing.
        switch (_type)
        {
            case EmotionsGameService.ArtifactType.Cartoons:
                dse.DrawEmotionCartoon(_emotionName, gameObject);
                break;
            case EmotionsGameService.ArtifactType.Photos:
                dse.DrawEmotionPhoto(_emotionName, gameObject);
                break;
            case EmotionsGameService.ArtifactType.MojZastupca:
                dse.DrawMyBasicEmotion(_emotionName, _bodyPartIndex, _emotion.gender, transform.Find("EmotionImage").gameObject, _mediumVariant);
                break;
            case EmotionsGameService.ArtifactType.Zastupca:
                 dse.DrawBasicEmotion(_emotionName, _bodyPartIndex, _emotion.gender, transform.Find("EmotionImage").gameObject, _mediumVariant);
                 break;
        }

    }

    public Basic GetEmotion()
    {
        return _emotion;
    }

    protected App _GetApp()
    {
        // Lazy resolution; the first item to need the App stores it for all the others.
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }

        return _app;
    }
}
