/*
 * Check indicator: when selected it shows its label on green; when unselected it hides the label
 * and uses NotSelectedColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICategorySelectButton : MonoBehaviour
{
    public Color NotSelectedColor;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Initialize(bool selected)
    {
        // Inactive children are included so that the label can be found again after being hidden.
        var text = gameObject.GetComponentInChildren<Text>(true);
        var image = gameObject.GetComponent<Image>();

        text.gameObject.SetActive(selected);

        if (selected)
            image.color = Color.green;
        else
            image.color = NotSelectedColor;
    }
}
