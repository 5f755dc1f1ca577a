/*
 * Remembers the category it belongs to and, on click, passes that category's Id to the new-symbol
 * panel.
 */
using UnityEngine;

public class UISymbolAdd : MonoBehaviour
{
    public GameObject PanelSymbolNew;
    
    private Category _category;
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Initialize(Category category)
    {
        _category = category;
    }

    public void OnClick()
    {
        // Initialize must have set the category before the first click.
        PanelSymbolNew.GetComponent<UIPanelSymbolNew>().SetSelectedCategory(_category.Id);
    }
}
