/*
 * Holds how many cards fill a printed page and how many fill one row; UIPrintSelected derives its
 * column and page breaks from these two counts.
 */
using UnityEngine;

public class UIPrintSize
{
    private int countOnPage;
    private int countOnRow;

    public UIPrintSize(int countOnPage, int countOnRow)
    {
        this.countOnPage = countOnPage;
        this.countOnRow = countOnRow;
    }

    public int getCountOnPage()
    {
        return countOnPage;
    }

    public int getCountOnRow()
    {
        return countOnRow;
    }
}
