/*
 * Radio-style text highlight: clicking an unselected button unselects every active
 * UIHighlightButton under ParentObject, itself included, and then selects itself by text color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHighlightButton : MonoBehaviour
{
    public GameObject ParentObject;
    public bool IsSelected = false;

    public Color SelectedColor = new Color32(148, 157, 169, 255);
    public Color UnselectedColor = new Color32(0, 0, 0, 255);

    void Start()
    {
        // A button preset as selected applies the same unselect-then-select step at startup.
        if (IsSelected)
        {
            UnselectAll();
            Select();
        }
    }
    
    void Update()
    {
        
    }

    public void OnClick()
    {
        // Clicking the selected button does nothing, so clicks cannot leave a group with no
        // selection.
        if (!IsSelected)
        {
            UnselectAll();
            Select();
        }
    }

    protected void UnselectAll()
    {
        var others = ParentObject.GetComponentsInChildren<UIHighlightButton>();

        foreach (var other in others)
            other.Unselect();
    }

    protected void Select()
    {
        IsSelected = true;
        GetComponentInChildren<Text>().color = SelectedColor;
    }

    public void Unselect()
    {
        IsSelected = false;
        GetComponentInChildren<Text>().color = UnselectedColor;
    }
}
