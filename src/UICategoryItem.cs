/*
 * Category tile with a selection indicator. The selected state lives on the category model, and
 * every change is written back through Category and Persist. Initialize works on the category that
 * Category.GetUpdatedCategory returns for the id, not on the argument.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class UICategoryItem : MonoBehaviour
{
    public Transform ImageContainer;
    protected DrawingService _drawingService;
    protected Category _category;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public virtual void Initialize()
    {
    }

    public virtual void Initialize(Category category)
    {
        _category = Category.GetUpdatedCategory(category.Id, category);
        gameObject.GetComponentInChildren<Text>().text = _category.Name.ToUpper(new CultureInfo("en-US", false));
        _drawingService = Injector.Resolve<DrawingService>();

        _drawingService.DrawPrepared(_category, ImageContainer, ImageContainer.gameObject);
        SetSelected(_category.IsSelected());

        // If the looked-up category's selection differs from the argument's, it is saved right
        // away.
        if(_category.IsSelected()!= category.IsSelected())
            _persistCategory();
    }

    public virtual void SetSelected(bool selected)
    {
        _category.SetSelected(selected, false);
        gameObject.GetComponentInChildren<UICategorySelectButton>().Initialize(selected);
    }

    public virtual bool IsSelected()
    {
        return _category.IsSelected();
    }
        
    public virtual void OnClick()
    {
        _category.SetSelected(!_category.IsSelected(),false);
        gameObject.GetComponentInChildren<UICategorySelectButton>().Initialize(_category.IsSelected());

        _persistCategory();        
        // This only flags the category panels; they rebuild on their next RefreshContent.
        Injector.Resolve<UIGlobal>().RefreshCategories();
    }

    protected void _persistCategory()
    {
        // Adds the category if no entry with its id exists yet, otherwise updates it, and then
        // persists it.
        if (Category.Get(_category.Id) == null)
            Category.Add(_category);
        else
            Category.Update(_category);

        _category.Persist();

    }
}
