/*
 * Switches between two panel sets: navigation with the card picker, and color navigation with the
 * color picker. Awake binds the instance in the Injector, so UIPanelCard.SetSymbol can resolve it.
 */
using UnityEngine;

public class UIStateManageCard : MonoBehaviour {

    public GameObject PanelNavi;

    public GameObject PanelNaviColorPicker;
    public GameObject PanelCardPicker;
    public GameObject PanelColorPicker;

    void Awake() {
        Injector.Bind<UIStateManageCard>(this);
    }

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void ResetPanel() {
        PanelNavi.SetActive(true);
        PanelCardPicker.SetActive(true);

        PanelNaviColorPicker.SetActive(false);
        PanelColorPicker.SetActive(false);
    }

    public void ShowColorPicker() {
        PanelNavi.SetActive(false);
        PanelCardPicker.SetActive(false);

        PanelNaviColorPicker.SetActive(true);
        PanelColorPicker.SetActive(true);
    }

    /// <summary>
    /// The back button returns to the navigation and card picker set.
    /// </summary>
    public void ButtonBackColorPicker() {
        ResetPanel();
    }
}
