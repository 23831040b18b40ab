/*
 * Holds one shop offer's properties and content. Initialize fetches the content from the
 * "shopOffers" collection by properties.id and reports through the callback whether the offer can
 * be shown. For unlock-class offers it also adds a fighter-class statue reward to each of the
 * three offer tiers.
 */
using Reborn;
using System;
using UnityEngine;

[System.Serializable]
public class GameOffer {

    public bool isStarterPack;
   
    public GameOfferProperties properties = new GameOfferProperties();
    public GameOfferContent content = new GameOfferContent();

    public void Initialize(Action<bool> _callback) {
        FENLAREXOnlineManager.Instance.GetCollectionEntry<GameOfferContent>("shopOffers", properties.id, (_response, _offer) => {
            // Stays true unless an unlock-class offer has no group left to unlock at the current
            // HQ level. A response with errors reports false whatever this holds.
            bool isOfferValid = true;
            if (!_response.HasErrors) {
                content = _offer;

                if (content.windowLayout == GameOfferContent.GameOffersWindowLayout.UNLOCKCLASS) {
                    FighterTypeUnlockSO.UnlockGroupSerializableContent groupToBeUnlocked =
                        FighterManager.Instance.fighterTypeUnlockTable.SearchNextGroupToBeUnlockeByInApp(GameFSM.gameData.GetHqLevel());
                    if (groupToBeUnlocked == null) {
                        isOfferValid = false;
                    } else {
                        // The expiry date's day of year is passed as the index for the random
                        // group choice.
                        int monthIndex = properties.expireDate.DayOfYear;

                        FighterTypeUnlockSO.UnlockGroupSerializableContent group =
                            FighterManager.Instance.fighterTypeUnlockTable.RandomGroupToBeUnlockeByInApp(GameFSM.gameData.GetHqLevel(), monthIndex);

                        if (group != null) {
                            string statuePath = ShopOffersManager.GetUnlockClassStatuePath(group);

                            // One reward entry, a single R5 statue, is shared by reference across
                            // all three tiers' guarantee lists. If the random group is null, no
                            // statue is added and the offer stays valid.
                            ChestReward.ItemOrLootTable itemOrLoot = new ChestReward.ItemOrLootTable();
                            itemOrLoot.itemOrPath = statuePath;
                            itemOrLoot.quantityOrRolls = 1;
                            itemOrLoot.rarity = Rarity.R5;

                            content.offer1.guaranteeStatues.Add(itemOrLoot);
                            content.offer2.guaranteeStatues.Add(itemOrLoot);
                            content.offer3.guaranteeStatues.Add(itemOrLoot);
                        }
                    }
                }
            }

            _callback(_response.HasErrors ? false : isOfferValid);
        });
    }
}
