/*
 * Converts resource quantities into gold using per-resource rate tables with one rate per building
 * level. GetConversionRatio finds the entry for a resource and reads the rate for the current or a
 * given level. GetGoldFromResource multiplies a quantity by that rate and rounds.
 * GetReadableConversionRatio inverts the rate into a whole "units per gold" figure. GetMaxLevel
 * takes the first entry's rate count as the level cap for every resource.
 */
using System;
using Reborn.TaskManaging;
using UnityEngine;

public class Alchemist : Building {

    /// <summary>
    /// Each entry pairs a resource with its rates, where index 0 holds the rate for level 1.
    /// </summary>
    public ConversionRateAndResource[] resourcesConvertionRates;

    public int GetGoldFromResource(ResourceTypes resource, int quantity) {
        int goldAmount = 0;

        float conversionRatio = 0;

        conversionRatio = GetConversionRatio(resource);

        // At rate 0.2, a quantity of 25 gives 5 gold. A resource with no entry has rate 0 and
        // gives 0 gold.
        goldAmount = Mathf.RoundToInt(quantity * conversionRatio);

        return goldAmount;
    }

    public int GetReadableConversionRatio(ResourceTypes resource) {

        int readableRatio = 0;

        float conversionRatio = 0;

        conversionRatio = GetConversionRatio(resource);

        // Inverts the rate, so a rate of 0.25 reads as 4, meaning about 4 units per gold.
        readableRatio = Mathf.RoundToInt(1 / conversionRatio);
        return readableRatio;
    }
    
    public int GetReadableConversionRatio(ResourceTypes resource, int level) {

        int readableRatio = 0;

        float conversionRatio = 0;

        conversionRatio = GetConversionRatio(resource, level);

        readableRatio = Mathf.RoundToInt(1 / conversionRatio);
        return readableRatio;
    }

    public float GetConversionRatio(ResourceTypes resource){

        float conversionRatio = 0;

        // There is no break, so if a resource is listed twice the last match wins. The 1-based
        // building level is shifted down by one to index the rates.
        for (int i = 0; i < resourcesConvertionRates.Length; i++) {
            if (resourcesConvertionRates[i].m_resource == resource) {
                conversionRatio = resourcesConvertionRates[i].convertionRate[GetLevel()-1];
            }
        }

        return conversionRatio;
    }
    
    /// <summary>
    /// Here level is used directly as a zero-based index, with no subtraction as in the overload
    /// above.
    /// </summary>
    public float GetConversionRatio(ResourceTypes resource, int level){

        float conversionRatio = 0;

        // Clamps to the last index, so with 3 rates a level of 5 becomes 2.
        if (level >= GetMaxLevel()) {
            level = GetMaxLevel() - 1;
        }
        
        for (int i = 0; i < resourcesConvertionRates.Length; i++) {
            if (resourcesConvertionRates[i].m_resource == resource) {
                conversionRatio = resourcesConvertionRates[i].convertionRate[level];
            }
        }

        return conversionRatio;
    }

    public int GetMaxLevel() {
        int maxLevel = 0;

        // An empty table gives 0.
        if (resourcesConvertionRates.Length > 0) {
            maxLevel = resourcesConvertionRates[0].convertionRate.Length;
        }
        
        return maxLevel;
    }

    [Serializable]
    public class ConversionRateAndResource {
        public ResourceTypes m_resource;
        public float[] convertionRate;
    }
}
