/*
 * Serializable wrapper holding only an array of categories.
 */
using System;

[Serializable]
public class UserConfigCategory
{
    public Category[] Categories;
}
