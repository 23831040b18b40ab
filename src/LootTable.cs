using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A loot table: the contents a roll may give, each with its weight. Chests name one by its
/// resource path with the number of rolls (ChestReward.ItemOrLootTable).
/// </summary>
public class LootTable : ScriptableObject
{
    [Serializable]
    public class Entry
    {
        public OnlineRewardType type;
        public string path;
        public int quantity = 1;
        public Rarity rarity;
        public int weight = 1;
    }

    public List<Entry> entries = new List<Entry>();
}
