/*
 * Four fixed print sizes, each a square grid: S puts 16 cards per page in rows of 4, M puts 9 in
 * rows of 3, L puts 4 in rows of 2, and XL puts 1.
 */
using UnityEngine;

public class UIPrintSizeFactory
{

    public static UIPrintSize getS()
    {
        return new UIPrintSize( 16, 4);
    }

    public static UIPrintSize getM()
    {
        return new UIPrintSize(9, 3);
    }

    public static UIPrintSize getL()
    {
        return new UIPrintSize(4, 2);
    }

    public static UIPrintSize getXL()
    {
        return new UIPrintSize(1, 1);
    }
}
