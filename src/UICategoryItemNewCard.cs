/*
 * Category tile for the new-card picker. Its selection is a local flag, so toggling it never
 * changes or saves the category model.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICategoryItemNewCard : UICategoryItem
{
    protected bool _selected;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void Initialize(Category category)
    {
        _category = Category.GetUpdatedCategory(category.Id, category);
        // Unlike the base tile, the name is shown without upper-casing.
        gameObject.GetComponentInChildren<Text>().text = _category.Name;
        _drawingService = Injector.Resolve<DrawingService>();

        _drawingService.DrawPrepared(_category, ImageContainer, ImageContainer.gameObject);
        // Applies the current flag, which is false for a fresh instance, so new buttons start
        // unselected.
        SetSelected(_selected);
    }

    public override void SetSelected(bool selected)
    {
        _selected = selected;
        gameObject.GetComponentInChildren<UICategorySelectButton>().Initialize(_selected);
    }

    public override bool IsSelected()
    {
        return _selected;
    }

    public override void OnClick()
    {
        SetSelected(!_selected);
    }

    public Category GetCategory()
    {
        return _category;
    }

}
