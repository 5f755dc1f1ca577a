/*
 * Coordinates a screen with a gender selector and an emotion list, both found under SAPanel and
 * cached after the first lookup. A gender change rebuilds both, while RefreshContent rebuilds only
 * the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEmotions : MonoBehaviour, IRefreshable
{
    
    private GameObject _emotionsList;
    private GameObject _selectGender;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ShowSelectGender()
    {
        _GetSelectGender().GetComponent<UIEmotionsSelectGender>().Initialize();
    }

    public void ShowEmotionsList()
    {
        _GetEmotionsList().GetComponent<UIEmotionsList>().Initialize();
    }

    /// <summary>
    /// The selector is rebuilt first, and then the list, which builds its items for the App's
    /// current gender.
    /// </summary>
    public void GenderChanged()
    {
        ShowSelectGender();
        ShowEmotionsList();
    }

    public bool RefreshContent()
    {
        ShowEmotionsList();
        return true;
    }

    public void SetNeedRefresh()
    {
    }

    private GameObject _GetSelectGender()
    {
        if (_selectGender == null)
        {
            _selectGender = transform.Find("SAPanel").Find("SelectGender").gameObject;
        }
        return _selectGender;
    }

    private GameObject _GetEmotionsList()
    {
        if (_emotionsList == null)
        {
            _emotionsList = transform.Find("SAPanel").Find("EmotionsList").gameObject;
        }
        return _emotionsList;
    }


}
