using System;
using UnityEngine;
using UnityEngine.Serialization;

public class UIPanelManageSymbol : MonoBehaviour
{
    public GameObject Canvas;
    public GameObject EditPanelSymbol;
    public GameObject PanelCategoriesPicker;

    public void Awake()
    {
        Injector.Bind(this);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loads the symbol into the edit panel, marks its categories in the picker, then shows the
    /// edit screen.
    /// </summary>
    public void EditSymbol(String symbolId)
    {
        EditPanelSymbol.GetComponent<UIPanelSymbol>().Initialize(symbolId);
        PanelCategoriesPicker.GetComponent<UICategoriesPickerNewCardPanel>().SetSelectedSymbolCategories(symbolId);
        Canvas.GetComponent<UIState>().ShowPanelSymbolEdit();
    }

}
