/*
 * Fills one purchasable offer column with a price label and with featured, highlight and random
 * reward rows cloned from disabled templates, and buys the offer's in-app product when its button
 * is pressed. Init flattens each reward group into typed entries with GetListOfItems. Featured and
 * highlight entries get one clone each, while random entries are summed by type and rarity into
 * one row per group. Every clone is recorded in instantiatedRewards so that CleanItems can destroy
 * it. Init replaces that list, so CleanItems has to run before the next Init. The purchase result
 * arrives through the shop's success event, which OnPurchaseFinish filters by product id before it
 * builds and shows the rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class EventOfferColum : MonoBehaviour
{
    public string chestModelPath;

    public FeaturedItemInfo featuredTemplate;
    public Transform featuredContent;

    public HighlightItemInfo highlightTemplate;
    public GameObject highlightSection;
    public Transform highlightContent;

    public RandomItemInfo RandomTemplate;
    public Transform RandomContent;
    public GameObject randomSection;
    public RectTransform randomMaskTransform;

    public RebornButton buyButton;
    public Text priceText;

    /// <summary>
    /// Kept from Init so that OnPurchaseFinish can build the rewards from the same offer groups
    /// that were displayed.
    /// </summary>
    protected OnlineOfferDefinition.Offer currentOffer;
    protected RewardsRegistry reward;
    protected string inAppPurchaseId;

    protected List<GameObject> instantiatedRewards;
    /// <summary>
    /// The random mask's designed size, captured the first time an offer without highlights
    /// enlarges the mask; it is null until then.
    /// </summary>
    private Vector2? randomMaskSize;

    private void OnEnable()
    {
        buyButton.OnClickEvent += BuyButton_OnClickEvent;
        // Every column subscribes, so each successful purchase reaches all of them;
        // OnPurchaseFinish tells them apart by product id.
        ShopManager.Instance.OnGHPurchaseSuccesfull += OnPurchaseFinish;
    }

    private void OnDisable()
    {
        buyButton.OnClickEvent -= BuyButton_OnClickEvent;

        // Unlike OnEnable, this tolerates a null shop instance, so disabling does not throw when
        // the shop is absent.
        if (ShopManager.Instance != null)
        {
            ShopManager.Instance.OnGHPurchaseSuccesfull -= OnPurchaseFinish;
        }
    }

    public void Init(OnlineOfferDefinition.Offer _offer)
    {
        currentOffer = _offer;
        inAppPurchaseId = _offer.inAppId;

        Product premiumPack = ShopManager.Instance.GetShopInfoProductById(inAppPurchaseId);

        // Without store product info the price shows a placeholder; the buy button stays wired
        // either way.
        if (premiumPack == null)
        {
            priceText.text = "---";
        }
        else
        {
            priceText.text = premiumPack.metadata.localizedPriceString;
        }

        instantiatedRewards = new List<GameObject>();

        ChestReward.ChestRewardInfo featuredRewardsContent = _offer.featuredRewards;
        List<OnlineChestRewardItemInfo> featuredContentItems = GetListOfItems(featuredRewardsContent);

        // Templates stay hidden and serve only as sources for clones.
        featuredTemplate.gameObject.SetActive(false);
        foreach (OnlineChestRewardItemInfo chestInfo in featuredContentItems)
        {
            FeaturedItemInfo template = Instantiate(featuredTemplate);
            instantiatedRewards.Add(template.gameObject);

            // Passing false keeps the clone's local transform, so the layout group positions it
            // instead of its world placement being preserved.
            template.transform.SetParent(featuredContent, false);

            template.gameObject.SetActive(true);
            template.Init(chestInfo);
        }

        ChestReward.ChestRewardInfo highlightRewardsContent = _offer.highlightRewards;
        List<OnlineChestRewardItemInfo> highlightContentItems = GetListOfItems(highlightRewardsContent);

        highlightTemplate.gameObject.SetActive(false);

        if (highlightContentItems.Count > 0)
        {
            highlightSection.SetActive(true);
            // Restores the mask's original size if an earlier offer without highlights enlarged
            // it; otherwise it assigns the current size back, which changes nothing.
            randomMaskTransform.sizeDelta = randomMaskSize ?? randomMaskTransform.sizeDelta;

            // Left padding roughly centers short rows: 300 for one item and 175 for two; three or
            // more items leave the padding as it already is.
            if (highlightContentItems.Count == 1)
            {
                highlightContent.GetComponent<HorizontalLayoutGroup>().padding.left = 300;
            }
            else if (highlightContentItems.Count == 2)
            {
                highlightContent.GetComponent<HorizontalLayoutGroup>().padding.left = 175;
            }

            foreach (OnlineChestRewardItemInfo chestInfo in highlightContentItems)
            {
                HighlightItemInfo template = Instantiate(highlightTemplate);
                instantiatedRewards.Add(template.gameObject);

                template.transform.SetParent(highlightContent, false);

                template.gameObject.SetActive(true);
                template.Init(chestInfo);
            }
        }
        else
        {
            highlightSection.SetActive(false);
            // With no highlight section the random area's mask grows to 512 by 563 to fill the
            // freed space; its own size is kept for a later offer that does have highlights.
            randomMaskSize = randomMaskSize ?? randomMaskTransform.sizeDelta;
            randomMaskTransform.sizeDelta = new Vector2(512, 563);
        }

        ChestReward.ChestRewardInfo randomRewardsContent = _offer.randomRewards;
        List<OnlineChestRewardItemInfo> randomContentItems = GetListOfItems(randomRewardsContent);

        RandomTemplate.gameObject.SetActive(false);

        // An empty random group hides its section, and ConfigureRandomList shows it again, so a
        // column can be reused for another offer.
        if (randomContentItems.Count > 0)
        {
            ConfigureRandomList(randomContentItems);
        }
        else
        {
            randomSection.SetActive(false);
        }
    }

    /// <summary>
    /// Flattens a reward group into one entry per source item, each tagged with its reward type.
    /// The order is hard coins, consumables, statues, equipables, transmutables, forge stones,
    /// random content, then fixed items, and featured and highlight clones appear in this order.
    /// Every list in the group must be non-null because each one is enumerated. An all-empty group
    /// with zero hard coins yields an empty list.
    /// </summary>
    private List<OnlineChestRewardItemInfo> GetListOfItems(ChestReward.ChestRewardInfo rewards)
    {
        List<OnlineChestRewardItemInfo> itemsInfo = new List<OnlineChestRewardItemInfo>();

        // Hard coins are a bare count, so they are wrapped in a synthetic item with Rarity.NONE
        // and the count as quantityOrRolls; a zero or negative count adds no entry.
        if (rewards.hardCoinsContent > 0)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            ChestReward.ItemOrLootTable itemOrLootTable = new ChestReward.ItemOrLootTable();
            itemOrLootTable.quantityOrRolls = rewards.hardCoinsContent;
            itemOrLootTable.rarity = Rarity.NONE;
            info.item = itemOrLootTable;
            info.Type = OnlineRewardType.HARDCOIN;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.guaranteeConsumables)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.CONSUMABLE;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.guaranteeStatues)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.STATUE;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.guaranteeEquipable)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.EQUIPABLE;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.guaranteeTransmutable)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.TRANSMUTABLE;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.guaranteeForgeStone)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.FORGESTONE;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.ramdomContent)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.RANDOM;
            itemsInfo.Add(info);
        }

        foreach (ChestReward.ItemOrLootTable rewardItem in rewards.fixedItems)
        {
            OnlineChestRewardItemInfo info = new OnlineChestRewardItemInfo();
            info.item = rewardItem;
            info.Type = OnlineRewardType.FIXEDEQUIPABLE;
            itemsInfo.Add(info);
        }

        return itemsInfo;
    }

    /// <summary>
    /// Collapses random entries into one row per type or per type-and-rarity group by summing
    /// quantityOrRolls. Rows are added in a fixed order: hard coins, R5 and R4 equipables and
    /// statues, consumables, R3 and R2 equipables and statues, R1 equipables, transmutables, then
    /// forge stones. For example, consumable entries of 3 and 2 rolls become a single consumable
    /// row showing 5. Entries typed RANDOM or FIXEDEQUIPABLE, R1 statues, and equipables or statues
    /// of any other rarity produce no row.
    /// </summary>
    private void ConfigureRandomList(List<OnlineChestRewardItemInfo> _randomList)
    {
        randomSection.SetActive(true);
        int consumablesAmount = GetAmountOfType(_randomList, OnlineRewardType.CONSUMABLE);
        int transmutablesAmount = GetAmountOfType(_randomList, OnlineRewardType.TRANSMUTABLE);
        int forgestonesAmount = GetAmountOfType(_randomList, OnlineRewardType.FORGESTONE);
        int hardcoinsAmount = GetAmountOfType(_randomList, OnlineRewardType.HARDCOIN);

        int r2StatuesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.STATUE, Rarity.R2);
        int r3StatuesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.STATUE, Rarity.R3);
        int r4StatuesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.STATUE, Rarity.R4);
        int r5StatuesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.STATUE, Rarity.R5);

        int r1EquipablesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.EQUIPABLE, Rarity.R1);
        int r2EquipablesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.EQUIPABLE, Rarity.R2);
        int r3EquipablesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.EQUIPABLE, Rarity.R3);
        int r4EquipablesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.EQUIPABLE, Rarity.R4);
        int r5EquipablesAmount = GetAmountOfTypeAndRarity(_randomList, OnlineRewardType.EQUIPABLE, Rarity.R5);

        if(hardcoinsAmount > 0)
        {
            InstantiateRandomContentTemplate(hardcoinsAmount, OnlineRewardType.HARDCOIN, Rarity.NONE);
        }

        if (r5EquipablesAmount > 0)
        {
            InstantiateRandomContentTemplate(r5EquipablesAmount, OnlineRewardType.EQUIPABLE, Rarity.R5);
        }

        if(r5StatuesAmount > 0)
        {
            InstantiateRandomContentTemplate(r5StatuesAmount, OnlineRewardType.STATUE, Rarity.R5);
        }

        if (r4EquipablesAmount > 0)
        {
            InstantiateRandomContentTemplate(r4EquipablesAmount, OnlineRewardType.EQUIPABLE, Rarity.R4);
        }

        if (r4StatuesAmount > 0)
        {
            InstantiateRandomContentTemplate(r4StatuesAmount, OnlineRewardType.STATUE, Rarity.R4);
        }

        if(consumablesAmount > 0)
        {
            InstantiateRandomContentTemplate(consumablesAmount, OnlineRewardType.CONSUMABLE, Rarity.NONE);
        }

        if (r3EquipablesAmount > 0)
        {
            InstantiateRandomContentTemplate(r3EquipablesAmount, OnlineRewardType.EQUIPABLE, Rarity.R3);
        }

        if (r3StatuesAmount > 0)
        {
            InstantiateRandomContentTemplate(r3StatuesAmount, OnlineRewardType.STATUE, Rarity.R3);
        }

        if (r2EquipablesAmount > 0)
        {
            InstantiateRandomContentTemplate(r2EquipablesAmount, OnlineRewardType.EQUIPABLE, Rarity.R2);
        }

        if (r2StatuesAmount > 0)
        {
            InstantiateRandomContentTemplate(r2StatuesAmount, OnlineRewardType.STATUE, Rarity.R2);
        }

        if (r1EquipablesAmount > 0)
        {
            InstantiateRandomContentTemplate(r1EquipablesAmount, OnlineRewardType.EQUIPABLE, Rarity.R1);
        }

        if (transmutablesAmount > 0)
        {
            // Transmutables and forge stones are counted regardless of rarity, but their rows are
            // always passed R5.
            InstantiateRandomContentTemplate(transmutablesAmount, OnlineRewardType.TRANSMUTABLE, Rarity.R5);
        }

        if (forgestonesAmount > 0)
        {
            InstantiateRandomContentTemplate(forgestonesAmount, OnlineRewardType.FORGESTONE, Rarity.R5);
        }
    }

    /// <summary>
    /// Clones the random-row template into RandomContent and records it for CleanItems, as is done
    /// for the featured and highlight clones.
    /// </summary>
    private void InstantiateRandomContentTemplate(int amount, OnlineRewardType _type, Rarity _rarity)
    {
        RandomItemInfo template = Instantiate(RandomTemplate);
        instantiatedRewards.Add(template.gameObject);

        template.transform.SetParent(RandomContent, false);

        template.gameObject.SetActive(true);
        template.Init(amount, _type, _rarity);
    }

    /// <summary>
    /// Totals quantityOrRolls over the entries of one type, ignoring rarity; returns 0 when none
    /// match.
    /// </summary>
    private int GetAmountOfType(List<OnlineChestRewardItemInfo> _randomList, OnlineRewardType _type)
    {
        int amountOfType = 0;

        foreach(OnlineChestRewardItemInfo itemInfo in _randomList)
        {
            if(itemInfo.Type == _type)
            {
                amountOfType += itemInfo.item.quantityOrRolls;
            }
        }

        return amountOfType;
    }

    /// <summary>
    /// The same total, restricted to one rarity as well; used for statues and equipables, whose
    /// rows are split by rarity.
    /// </summary>
    private int GetAmountOfTypeAndRarity(List<OnlineChestRewardItemInfo> _randomList, OnlineRewardType _type, Rarity _rarity)
    {
        int amountOfType = 0;

        foreach (OnlineChestRewardItemInfo itemInfo in _randomList)
        {
            if (itemInfo.Type == _type && itemInfo.item.rarity == _rarity)
            {
                amountOfType += itemInfo.item.quantityOrRolls;
            }
        }

        return amountOfType;
    }

    /// <summary>
    /// Destroys every clone recorded by the last Init; templates are never in the list, so they
    /// survive for reuse.
    /// </summary>
    public void CleanItems()
    {
        if (instantiatedRewards != null && instantiatedRewards.Count > 0)
        {
            foreach (GameObject item in instantiatedRewards)
            {
                Destroy(item);
            }
        }
    }

    private void BuyButton_OnClickEvent(GameObject _source)
    {
        // Only starts the purchase; the outcome comes back to OnPurchaseFinish through the shop's
        // success event, not through a callback.
        ShopManager.Instance.BuyProduct(inAppPurchaseId, null);
    }

    public void OnPurchaseFinish(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId, InAppValidator.ValidationResponses _response)
    {
        // Invalid purchases are ignored, and no reward window opens.
        if (!_isValid)
        {
            return;
        }

        if (_item.premiumAndroidProductId == inAppPurchaseId || _item.premiumAndroidProductId == inAppPurchaseId)
        {
            // The offers manager turns each of the offer's three reward groups into its own
            // registry, and the three are merged so that one rewards window shows the whole
            // purchase.
            RewardsRegistry featuredReward = ShopOffersManager.Instance.CreateReward(currentOffer.featuredRewards, chestModelPath);
            RewardsRegistry highlightReward = ShopOffersManager.Instance.CreateReward(currentOffer.highlightRewards, chestModelPath);
            RewardsRegistry randomReward = ShopOffersManager.Instance.CreateReward(currentOffer.randomRewards, chestModelPath);

            reward = new RewardsRegistry();
            reward.Merge(featuredReward);
            reward.Merge(highlightReward);
            reward.Merge(randomReward);

            // The offers window is closed before the rewards window opens; without a city HUD the
            // registry is built but nothing is shown.
            if (CityHud.Instance != null)
            {
                CityHud.Instance.eventOffersWindow.Close(true);
                CityHud.Instance.merchantRewardsWindow.Open(reward, chestModelPath);
            }
        }
    }
}
