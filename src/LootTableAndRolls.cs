/*
 * Serializable loot table name, roll count and rarity, which defaults to NONE.
 */
using System;
using UnityEngine;

[Serializable]
public class LootTableAndRolls
{
    public int rolls;

    public string lootName;

    public Rarity rarity = Rarity.NONE;
}
