using System;

/// <summary>
/// A consumable the player has or is given, by the resource path of its prefab.
/// </summary>
[Serializable]
public class ConsumableItemData
{
    public string objPath;

    public ConsumableItemData(string _objPath)
    {
        objPath = _objPath;
    }
}
