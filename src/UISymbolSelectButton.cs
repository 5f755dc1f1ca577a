/*
 * Shows a select state: the checkmark text is shown or hidden, and the background takes one of two
 * colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISymbolSelectButton : MonoBehaviour
{
    public Color NotSelectedColor;
    public Color SelectedColor;
    
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Initialize(bool selected)
    {
        // Passing true includes inactive children, so a hidden checkmark is still found and can be
        // shown again.
        Text checkmark = gameObject.GetComponentInChildren<Text>(true);
        Image background = gameObject.GetComponent<Image>();
        checkmark.gameObject.SetActive(selected);
        if (selected)
        {
            background.color = SelectedColor;   
        }
        else
        {
            background.color = NotSelectedColor;   
        }
    }
}
