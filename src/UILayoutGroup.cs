/*
 * Grid layout that sizes its cells so that a given number of items fills its rectangle. The item
 * count comes from Initialize. Sizing runs on Start, on rect changes through RefreshContent and on
 * screen-size messages, and each of these paths skips the work while the count is zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UILayoutGroup : GridLayoutGroup, IScreenChangeHandler, IRefreshable
{

    private int _count;
    private bool _needRefresh;
    private double lastWidth;
    private double lastHeight;
    private int lastCount;

    public new void Start()
    {
        base.Start();
        if (_count > 0)
        {
            _InitializeSize();
        }

    }
    public void Initialize(int count = 0)
    {
        gameObject.SetActive(true);
        // Only a change between two nonzero counts resizes at once; otherwise the count is just
        // stored for the next sizing pass.
        if (_count > 0 && count > 0 && _count != count)
        {
            _count = count;
            _InitializeSize();
            return;
        }
        _count = count;
    }

    void _InitializeSize()
    {
        // Nothing to do when the rect size and the count match the last computed layout.
        if (lastWidth == rectTransform.rect.width && lastHeight == rectTransform.rect.height && lastCount == _count)
        {
            return;
        }
        // 60 units are kept free in each dimension, and each cell later gives up 5 units to the
        // spacing.
        double containerWidth = rectTransform.rect.width - 60;
        double containerHeight = rectTransform.rect.height - 60;
        Debug.Log("count:" + _count);
        // Example: a 660x860 rect leaves 600x800, and with 12 items both colsCount and rowsCount
        // come to about 3.46. So cols = 12/3 = 4 and rows = 12/4 = 3, which gives 145x261 cells.
        double colsCount = (containerWidth / 3) / Math.Sqrt((containerWidth * containerHeight) / 12 / _count);
        double rowsCount = (containerHeight / 4) / Math.Sqrt((containerWidth * containerHeight) / 12 / _count);
        int cols = _count / (int)Math.Round(rowsCount);
        int rows = _count / cols;
        // If the first guess does not divide the count exactly, the grid is derived from colsCount
        // instead.
        if (cols * rows != _count)
        {
            rows = _count / (int)Math.Round(colsCount);
            cols = _count / rows;
        }
        double w = containerWidth / cols;
        double h = containerHeight / rows;
        cellSize = new Vector2((float)Math.Floor(w) - 5, (float)Math.Floor(h) - 5);
        spacing = new Vector2(5, 5);
        lastWidth = rectTransform.rect.width;
        lastHeight = rectTransform.rect.height;
        lastCount = _count;
    }

    protected override void OnRectTransformDimensionsChange()
    {
        RefreshContent();
    }

    public void OnScreenSizeChanged(System.Object message)
    {
        if (_count > 0)
        {
            _InitializeSize();
        }
    }

    public bool RefreshContent()
    {
        if (_count > 0)
        {
            _InitializeSize();
        }
        return true;
    }

    public void SetNeedRefresh()
    {
    }
}
