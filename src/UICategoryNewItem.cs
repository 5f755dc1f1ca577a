/*
 * Holds a category item object and a NewCategory handler for a button.
 */
using UnityEngine;

public class UICategoryNewItem : MonoBehaviour
{
    public GameObject CategoryItem;

    public void NewCategory()
    {
    }
}
