/*
 * Serializable category node that can nest subcategories and carries point settings, display image
 * and color.
 */
using System;

// Category class
[System.Serializable]
public class Category
{
    public string id;
    public string name;
    public Category[] categories;
    public int categoryPointsNeeded;
    public int mixedPointsForAnswer;
    public bool mixedPointsCategory;
    public string categoryImage;
    public string categoryColor;
}
