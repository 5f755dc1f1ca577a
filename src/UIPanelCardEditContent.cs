/*
 * Switches an edit screen between four tabs: color, sound, image and categories. Each click
 * handler shows its own panel and hides the others. It also colors the tab button labels, its own
 * with ActiveColor and the rest with InactiveColor. The image and categories panels and buttons
 * may be left unset and are null-checked, while the color and sound ones must be assigned. Start
 * opens the image tab when its button exists and falls back to the color tab otherwise.
 */
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelCardEditContent : MonoBehaviour
{
    /// <summary>
    /// Panel and button pairs, one per tab; the image and categories pairs are optional.
    /// </summary>
    public GameObject SelectColorPanel;
    public GameObject SelectColorButton;
    public GameObject SelectSoundPanel;
    public GameObject SelectSoundButton;
    public GameObject SelectImagePanel;
    public GameObject SelectImageButton;
    public GameObject SelectCategoriesPanel;
    public GameObject SelectCategoriesButton;
    /// <summary>
    /// Label colors for the selected tab and for all other tabs.
    /// </summary>
    public Color ActiveColor;
    public Color InactiveColor;

    // Use this for initialization
    void Start()
    {
        // The image button, not the panel, decides the starting tab; if the button is set but
        // SelectImagePanel is not, the image tab opens with no panel visible.
        if (SelectImageButton == null)
        {
            SelectColorMenuClick();
        }
        else
        {
            SelectImageMenuClick();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the color panel; the optional panels are hidden only when they are present.
    /// </summary>
    public void SelectColorMenuClick()
    {
        SelectColorPanel.SetActive(true);
        SelectSoundPanel.SetActive(false);
        if(SelectImagePanel != null)
        {
            SelectImagePanel.SetActive(false);
        }
        if (SelectCategoriesPanel != null)
        {
            SelectCategoriesPanel.SetActive(false);
        }
        // Each button's label is the first Text found among its children, so a button without a
        // Text child throws here.
        SelectColorButton.GetComponentInChildren<Text>().color = ActiveColor;
        SelectSoundButton.GetComponentInChildren<Text>().color = InactiveColor;
        if (SelectImageButton != null)
        {
            SelectImageButton.GetComponentInChildren<Text>().color = InactiveColor;
        }
        if (SelectCategoriesButton != null)
        {
            SelectCategoriesButton.GetComponentInChildren<Text>().color = InactiveColor;
        }
    }

    /// <summary>
    /// Same pattern as the color tab, with the sound panel and button active.
    /// </summary>
    public void SelectSoundMenuClick()
    {
        SelectColorPanel.SetActive(false);
        SelectSoundPanel.SetActive(true);
        if (SelectImagePanel != null)
        {
            SelectImagePanel.SetActive(false);
        }
        if (SelectCategoriesPanel != null)
        {
            SelectCategoriesPanel.SetActive(false);
        }
        SelectColorButton.GetComponentInChildren<Text>().color = InactiveColor;
        SelectSoundButton.GetComponentInChildren<Text>().color = ActiveColor;
        if (SelectImageButton != null)
        {
            SelectImageButton.GetComponentInChildren<Text>().color = InactiveColor;
        }
        if (SelectCategoriesButton != null)
        {
            SelectCategoriesButton.GetComponentInChildren<Text>().color = InactiveColor;
        }
    }

    /// <summary>
    /// Activates the image tab; the color and sound panels are hidden unconditionally.
    /// </summary>
    public void SelectImageMenuClick()
    {
        SelectColorPanel.SetActive(false);
        SelectSoundPanel.SetActive(false);
        if (SelectImagePanel != null)
        {
            SelectImagePanel.SetActive(true);
        }
        if (SelectCategoriesPanel != null)
        {
            SelectCategoriesPanel.SetActive(false);
        }
        SelectColorButton.GetComponentInChildren<Text>().color = InactiveColor;
        SelectSoundButton.GetComponentInChildren<Text>().color = InactiveColor;
        if (SelectImageButton != null)
        {
            SelectImageButton.GetComponentInChildren<Text>().color = ActiveColor;
        }
        if (SelectCategoriesButton != null)
        {
            SelectCategoriesButton.GetComponentInChildren<Text>().color = InactiveColor;
        }
    }

    /// <summary>
    /// Activates the categories tab, the last of the four.
    /// </summary>
    public void SelectCategoriesMenuClick()
    {
        SelectColorPanel.SetActive(false);
        SelectSoundPanel.SetActive(false);
        if (SelectImagePanel != null)
        {
            SelectImagePanel.SetActive(false);
        }
        if (SelectCategoriesPanel != null)
        {
            SelectCategoriesPanel.SetActive(true);
        }
        SelectColorButton.GetComponentInChildren<Text>().color = InactiveColor;
        SelectSoundButton.GetComponentInChildren<Text>().color = InactiveColor;
        if (SelectImageButton != null)
        {
            SelectImageButton.GetComponentInChildren<Text>().color = InactiveColor;
        }
        if (SelectCategoriesButton != null)
        {
            SelectCategoriesButton.GetComponentInChildren<Text>().color = ActiveColor;
        }
    }
}
