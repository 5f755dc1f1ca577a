/*
 * Holds a palette of twenty hex colour strings and turns such a string into a Unity Color.
 */
using UnityEngine;

public class CardColor
{
    public static string[] colors =
    {
        "#F1D16F", "#FFA541", "#DB764C", "#DB4040", "#FF8DA6", "#BB2E79", "#C88BDA", "#814CBD", "#485AC8", "#A4A5AA",
        "#54B8D7", "#117FA0", "#5C8A47", "#81C474", "#4F4F4F", "#F7EFD1", "#DEAF96", "#97795C", "#7B514E", "#B16756"
    };

    public static Color GetColorFromHexStr(string color)
    {
        Color newCol;
        ColorUtility.TryParseHtmlString(color, out newCol);
        return newCol;
    }
}
