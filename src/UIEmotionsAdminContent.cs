/*
 * Sets up an admin panel for game limits. Start fills the loto and pexeso maximum-level dropdowns
 * from each game service's level list, then selects the App's stored values clamped into range;
 * the loto error dropdown is set the same way. The change handlers write the selection back to the
 * App and save the config only when the value actually changed. Dropdown values start at 0 while
 * levels start at 1, hence the offset of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEmotionsAdminContent : MonoBehaviour
{

    private Dropdown _lotoMaxLevelDD;
    private Dropdown _lotoMaxLevelErrorDD;
    private Dropdown _pexesoMaxLevelDD;
    private static App _app;

    // Start is called before the first frame update
    void Start()
    {
        _lotoMaxLevelDD = transform.Find("LotoMaxLevel").GetComponent<Dropdown>();
        _lotoMaxLevelDD.options.Clear();
        IEmotionsGameService egs = Injector.Resolve<EmotionsGameLotoService>();
        int cnt = egs.GetLevelCount();
        // Options read "number name" for levels 1 to cnt, so option index i-1 stands for level i.
        for (int i = 1; i <= cnt; i++)
        {
            EmotionsGameService.GameLevel gl = egs.GetLevelInfo(i);
            _lotoMaxLevelDD.options.Add(new Dropdown.OptionData(string.Format("{0} {1}", i, gl.Name)));
        }

        // A stored -1 means every level, so cnt is used. The result is then clamped to 1..cnt; for
        // example, with cnt 5, a stored 7 becomes 5, giving dropdown value 4 and caption "5".
        int lotoMaxLevel = _GetApp().EmotionsGameLotoMaxLevel == -1 ? cnt : _GetApp().EmotionsGameLotoMaxLevel;
        lotoMaxLevel = lotoMaxLevel > cnt ? cnt : lotoMaxLevel;
        lotoMaxLevel = lotoMaxLevel < 1 ? 1 : lotoMaxLevel;
        _lotoMaxLevelDD.value = lotoMaxLevel - 1;
        _lotoMaxLevelDD.captionText.text = (_lotoMaxLevelDD.value+1).ToString();

        _pexesoMaxLevelDD = transform.Find("PexesoMaxLevel").GetComponent<Dropdown>();
        _pexesoMaxLevelDD.options.Clear();
        egs = Injector.Resolve<EmotionsGamePexesoService>();
        cnt = egs.GetLevelCount();
        for (int i = 1; i <= cnt; i++)
        {
            EmotionsGameService.GameLevel gl = egs.GetLevelInfo(i);
            _pexesoMaxLevelDD.options.Add(new Dropdown.OptionData(string.Format("{0} {1}", i, gl.Name)));
        }

        int pexesoMaxLevel = _GetApp().EmotionsGamePexesoMaxLevel == -1 ? cnt : _GetApp().EmotionsGamePexesoMaxLevel;
        pexesoMaxLevel = pexesoMaxLevel > cnt ? cnt : pexesoMaxLevel;
        pexesoMaxLevel = pexesoMaxLevel < 1 ? 1 : pexesoMaxLevel;
        Debug.Log("level:"+pexesoMaxLevel);
        _pexesoMaxLevelDD.value = pexesoMaxLevel - 1;

        // The caption shows only the level number, not the level name.
        _pexesoMaxLevelDD.captionText.text =(pexesoMaxLevel).ToString();

        _lotoMaxLevelErrorDD = transform.Find("LotoMaxLevelError").GetComponent<Dropdown>();
        // The stored error count is clamped to 0..10 and used directly as the dropdown index.
        // Options are not rebuilt here, so they come from the dropdown as set up in the scene.
        int lotoMaxLevelError = _GetApp().EmotionsGameLotoMaxLevelError < 0 ? 0 : _GetApp().EmotionsGameLotoMaxLevelError;
        lotoMaxLevelError = lotoMaxLevelError > 10 ? 10 : lotoMaxLevelError;
        _lotoMaxLevelErrorDD.value = lotoMaxLevelError;
        _lotoMaxLevelErrorDD.captionText.text = lotoMaxLevelError.ToString();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The event argument is ignored; the handler reads the dropdown's value and adds 1 to turn it
    /// into a level.
    /// </summary>
    public void LotoMaxLevelChanged(int tmpValue)
    {
        if (_GetApp().EmotionsGameLotoMaxLevel !=_lotoMaxLevelDD.value + 1)
        {
            _GetApp().EmotionsGameLotoMaxLevel = _lotoMaxLevelDD.value + 1;
            _GetApp().SaveConfig();
        }
    }

    public void LotoMaxLevelErrorChanged(int tmpValue)
    {
        if (_GetApp().EmotionsGameLotoMaxLevelError != _lotoMaxLevelErrorDD.value)
        {
            // The error count has no offset: dropdown value 3 stores 3.
            _GetApp().EmotionsGameLotoMaxLevelError = _lotoMaxLevelErrorDD.value ;
            _GetApp().SaveConfig();
        }
    }

    public void PexesoMaxLevelChanged( int tmpValue)
    {
        if (_GetApp().EmotionsGamePexesoMaxLevel != _pexesoMaxLevelDD.value+1)
        {
            _GetApp().EmotionsGamePexesoMaxLevel = _pexesoMaxLevelDD.value + 1;
            _GetApp().SaveConfig();
        }
    }


    /// <summary>
    /// Static, so every instance of this panel shares one resolved App.
    /// </summary>
    private static App _GetApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }

        return _app;
    }

}
