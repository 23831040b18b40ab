/*
 * Holds one offer's configuration: a window layout, a savings percentage, a name, a background
 * image path and three reward slots. Each slot starts as an empty ChestRewardInfo rather than
 * null. The class is serializable, and it derives from CollectionEntry so it can be stored
 * alongside other entries. ConfigureLayout has an empty body.
 */
using System;
using Reborn;
using UnityEngine;

[Serializable]
public class GameOfferContent : CollectionEntry {

    public enum GameOffersWindowLayout {
        HIGHLITEDSTATUECONTENT = 0,
        HIGHLITEDSTATUEBOOSTER = 1,
        ITEMSSCROOL =2,
        ITEMSSCROLLWITHBOOSTER =3,
        THREEOFFERS=4,
        THREEOFFERSCROLL = 5,
        UNLOCKCLASS=6,
        CUSTOMIZABLE=7
    };

    public GameOffersWindowLayout windowLayout;

    public int percentageOfSavings;

    public string offerName=string.Empty;

    public ChestReward.ChestRewardInfo offer1 = new ChestReward.ChestRewardInfo();
    public ChestReward.ChestRewardInfo offer2 = new ChestReward.ChestRewardInfo();
    public ChestReward.ChestRewardInfo offer3 = new ChestReward.ChestRewardInfo();

    public string backgroundImagePath = string.Empty;

    /// <summary>
    /// Always returns true.
    /// </summary>
    public bool Validate() {
        return true;
    }

    public void ConfigureLayout() {
    }
}
