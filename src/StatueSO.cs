using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A kind of statue: opened in the city it gives a gladiator of a rarity between minRarity and
/// maxRarity, whose stats fall in the statue's ranges for the HQ level. Statues are bought with
/// resources or come as rewards.
/// </summary>
public class StatueSO : ScriptableObject
{
    public class MinMaxStats
    {
        public int min;
        public int max;
    }

    /// <summary>
    /// A stat's range at the first level, and how much both ends grow a level.
    /// </summary>
    [Serializable]
    public class StatRange
    {
        public StatType stat;
        public int min;
        public int max;
        public int perLevel;
    }

    public string id;
    public string key;
    public string descriptionKey;
    public Rarity minRarity = Rarity.R1;
    public Rarity maxRarity = Rarity.R1;
    public bool equipedStatue;
    public string spritePath;
    public string modelPath;
    public FENLAREXResourcesCollection cost;
    public StatRange[] statRanges = new StatRange[0];

    /// <summary>
    /// Set when the reward can't be applied now (outside the city): it is kept as pending instead.
    /// </summary>
    [NonSerialized]
    public bool storeAsPendingIfErrorExist;

    public Sprite GetSprite()
    {
        return Resources.Load<Sprite>(spritePath);
    }

    /// <summary>
    /// The statue's model in the scene (a blank object where the model is not shipped).
    /// </summary>
    public GameObject InstantiateModel()
    {
        GameObject model = Resources.Load<GameObject>(modelPath);
        return model != null ? Instantiate(model) : new GameObject(id);
    }

    /// <summary>
    /// The range of each stat (by StatType name) at a level, 0 the first.
    /// </summary>
    public Dictionary<string, MinMaxStats> CalculateMinMax(int _level)
    {
        Dictionary<string, MinMaxStats> result = new Dictionary<string, MinMaxStats>();
        foreach (StatRange range in statRanges)
        {
            result[range.stat.ToString()] = new MinMaxStats { min = range.min + range.perLevel * _level, max = range.max + range.perLevel * _level };
        }
        return result;
    }

    public FENLAREXResourcesCollection GetCurrentCost()
    {
        return cost;
    }

    /// <summary>
    /// Null when the reward can be applied, else the reason why not.
    /// </summary>
    public virtual string CanApplyReward(RewardCollection _reward, bool _force)
    {
        return null;
    }

    /// <summary>
    /// A statue reward adds its quantity of statues to the player's.
    /// </summary>
    public virtual void ApplyReward(RewardCollection _reward, string _context, bool _isSavings = false)
    {
        for (int i = 0; i < _reward.quantity; i++)
        {
            GameFSM.gameData.AddStatue(this);
        }
    }

    /// <summary>
    /// The class group that the statue's gladiator is of; null lets any class the HQ level allows.
    /// </summary>
    public virtual FighterTypeUnlockSO.UnlockGroupSerializableContent GetUnlockGroupContent(int hqLevel)
    {
        return null;
    }
}
