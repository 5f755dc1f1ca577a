/*
 * Task step card linked to its neighbours in both directions, so that steps are checked in order.
 * Each Initialize links the card to the previous one. OnClick plays the symbol, toggles the done
 * flag when the chain allows it, redraws the card and stores the flag in the task model.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICardTaskButtonSelect : UICardButtonItem
{
    protected TaskModel _taskModel;
    protected Model.Symbol.TaskSymbol _symbol;
    UICardTaskButtonSelect _prev;
    UICardTaskButtonSelect _next;
    int _index;

    public void Initialize(Model.Symbol.TaskSymbol symbol, int index,TaskModel taskModel, UICardTaskButtonSelect prev, bool reInitialize = false)
    {
        // Re-initialization keeps the existing links and index, which avoids a second SetNext on
        // the previous card.
        if (!reInitialize)
        {
            _symbol = symbol;
            _index = index;
            _taskModel = taskModel;
            _prev = prev;
            if (prev != null)
                prev.SetNext(this);
        }

        base.Initialize(symbol);

        setUIChecked(symbol.isDone);
    }

    public void SetNext(UICardTaskButtonSelect next)
    {
        _next = next;
    }

    public bool HasCheck()
    {
        return _symbol.isDone;
    }

    protected void setUIChecked(bool check)
    {
        var uiCategoryButton = gameObject.GetComponentInChildren<UICategorySelectButton>();
        if (uiCategoryButton)
        {
            uiCategoryButton.Initialize(check);
        }
    }

    public void OnClick()
    {
        PlaySymbol();

        // The symbol plays even when the toggle is refused.
        if (!canClick())
            return;

        _symbol.isDone = !_symbol.isDone;
        Initialize(_symbol, _index, _taskModel, _prev, true);
        _taskModel.StoreChecked(_symbol, _index);
    }

    bool canClick()
    {
        // Example with A checked and B, C unchecked: B may be checked but C may not, and A cannot
        // be unchecked while B is checked.
        if (!_symbol.isDone) //snazime sa zaskrtnut
        {
            if (_prev == null)
                return true;
            if (_prev.HasCheck())
                return true;

            return false;
        }
        else //snazime sa odskrtnut
        {
            if (_next == null)
                return true;
            if (!_next.HasCheck())
                return true;

            return false;
        }

    }
}
