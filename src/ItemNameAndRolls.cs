/*
 * Serializable pair of an item name and its roll count.
 */
using System;

[Serializable]
public class ItemNameAndRolls
{
    public int rolls;

    public string ItemName;
}
