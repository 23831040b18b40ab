/*
 * Describes one bonus granted by a building: its type, a random index and property, a cached value
 * and an optional expiry. The id is built from the building, type, index and property, so equal
 * inputs always give the same id. The nested Group indexes building ids by bonus type. It adds
 * each building once per type and drops a type when its last building is removed.
 */
using System;
using System.Collections.Generic;
using VALVAVEL.Utils;
using UnityEngine;

public class BonusData
{
    public string buildingId;
    public string bonusId;
    public BonusTypes bonusType;
    public int randomIndex;
    public string randomProperty = null;
    /// <summary>
    /// Holds the value from the last RefreshValue call and does not change between calls.
    /// </summary>
    public float cachedValue = 0;

    public bool hasExpirationDate = false;
    public DateTime expirationDate = DateTime.MinValue;

    /// <summary>
    /// Defaults to XP unless assigned.
    /// </summary>
    public ResourceTypes associatedResource = ResourceTypes.XP;

    public BonusData() { }

    public BonusData(string _buildingId, BonusTypes _bonusType, int _randomIndex, string _randomProperty = null)
    {
        this.buildingId = _buildingId;
        this.bonusType = _bonusType;
        this.randomIndex = _randomIndex;
        this.randomProperty = _randomProperty;
        this.bonusId = GenerateBonusId(_buildingId, _bonusType, _randomIndex, _randomProperty);
    }

    public static string GenerateBonusId(string _buildingId, BonusTypes _bonusType, int _randomIndex, string _randomProperty = null)
    {
        // A null property formats as empty, so building "house1" with index 2 and no property
        // gives "house1_<type>_2_" with a trailing underscore.
        return string.Format("{0}_{1}_{2}_{3}", _buildingId, _bonusType, _randomIndex, _randomProperty);
    }

    public void RefreshValue(SculptorStatue _statue)
    {
        cachedValue = _statue.GetBonusValue();
    }

    public void SetExpirationDate(DateTime _expirationDate)
    {

        // The flag separates a real expiry from the DateTime.MinValue default.
        hasExpirationDate = true;
        expirationDate = _expirationDate;
    }

    public override string ToString()
    {
        string txt = string.Format("Bonus {0} Index:{1} RandomProperty:{2} Building:{3} ExpirationDate:{4}", bonusType, randomIndex, randomProperty, buildingId, expirationDate);
        return txt;
    }

    public class Group
    {
        /// <summary>
        /// Maps each bonus type to the ids of the buildings granting it.
        /// </summary>
        public Dictionary<BonusTypes, List<string>> bonuses = new Dictionary<BonusTypes, List<string>>();

        public Group()
        {

        }

        /// <summary>
        /// Creates the list on the first bonus of a type. Returns true only when the building was
        /// not already listed for that type, so a duplicate registration returns false.
        /// </summary>
        public bool RegisterBonus(BonusData _bonusData)
        {
            bool isNew = false;
            if (!bonuses.ContainsKey(_bonusData.bonusType))
            {
                bonuses.Add(_bonusData.bonusType, new List<string>());
            }

            if (!bonuses[_bonusData.bonusType].Contains(_bonusData.buildingId))
            {
                bonuses[_bonusData.bonusType].Add(_bonusData.buildingId);
                isNew = true;
            }
            return isNew;
        }

        public void RemoveBonus(BonusData _bonus)
        {
            if (_bonus == null)
                return;

            if (HasBonus(_bonus.bonusType))
            {
                // Matches by building id only, so the building is removed for this type whatever
                // its index or property.
                bonuses[_bonus.bonusType].RemoveAll(x => x == _bonus.buildingId);
                // Dropping empty types keeps HasBonus and HasSomeBonus accurate.
                if (bonuses[_bonus.bonusType].Count == 0)
                    bonuses.Remove(_bonus.bonusType);
            }
        }

        public List<string> GetBuildingsIds(BonusTypes _bonusType)
        {
            // An unknown type gives null rather than an empty list. A known type gives the stored
            // list itself, so changing it changes the group.
            List<string> buildingsIds = null;
            if (HasBonus(_bonusType))
                buildingsIds = bonuses[_bonusType];

            return buildingsIds;
        }

        public bool HasBonus(BonusTypes _bonusType)
        {
            return bonuses.ContainsKey(_bonusType);
        }

        public bool HasSomeBonus()
        {
            return bonuses.Count > 0;
        }
    }
}
