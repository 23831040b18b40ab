/*
 * Fills the offer window for a class-unlock offer. Open loads the first guaranteed statue as a
 * GroupUnlockStatueSO and shows the full-body art of its class. It then tags the analytics offer
 * id with the class and hands the offer's chest contents to the scroll list. Each class has a
 * container object that is toggled on and an Image whose sprite is loaded from Resources on
 * demand. Close hides the window, closes the child lists, unloads those sprites and then asks
 * Unity to free unused assets. ConfigureClass is public and can switch the shown class on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOfferWindowUnlockClassOfferLayout :GameOfferWindowLayoutBase
{
    const string SAVE_PERCENTAJE_KEY = "STARTER_PACK_SAVE_PERCENTAJE";
    const string CLASS_DESC_KEY = "UNLOCKCLASS_OFFER_DESC";
    const string SS_FEMALE_PATH_FULLBODY = "HireGladiatorsFullBody/HireGladiator_Sword_And_Shield_Female_FullBody";
    const string HULKA_PATH_FULLBODY = "HireGladiatorsFullBody/HireGladiator_Hulk_Female_FullBody";
    const string DUMB_PATH_FULLBODY = "HireGladiatorsFullBody/HireGladiator_Dumb_Male_FullBody";
    const string DUAL_MALE_PATH_FULLBODY = "HireGladiatorsFullBody/HireGladiator_Dual_Male_FullBody";

    //Images
    [SerializeField]
    GameObject ssFemaleImage;
    [SerializeField]
    GameObject dumbImage;
    [SerializeField]
    GameObject hulkaImage;
    [SerializeField]
    GameObject dualMaleImage;
    [SerializeField]
    Image hulka;
    [SerializeField]
    Image ssFemale;
    [SerializeField]
    Image dumb;
    [SerializeField]
    Image dualMale;

    [SerializeField] RebornText className;
    [SerializeField] RebornText classDesc;
    [SerializeField] GameOfferHighlightedStatueWindowItems highlighteditems;
    [SerializeField] GameOfferWindowContentWithScroll content;
    [SerializeField] GameOfferHighlightedStatueWindowBooster highlightedBooster;
    [SerializeField] Text savingPercentageText;

    public override void Open(GameOffer _offer, string _titleKey, bool _openFromStore)
    {
        // The base call runs first; everything below reads offerContent, currentOffer and
        // offerIdToAnalitycs after it.
        base.Open(_offer,_titleKey, _openFromStore);
        if (offerContent.guaranteeStatues.Count > 0)
        {
            // Only the first guaranteed statue counts, and its itemOrPath is used as a Resources
            // path to a GroupUnlockStatueSO.
            GroupUnlockStatueSO reward = Resources.Load<GroupUnlockStatueSO>(offerContent.guaranteeStatues[0].itemOrPath);
            ConfigureClass(reward.GetUnlockGroup());
            EventTracker.Instance.GladiatorClassShowInOffer(reward.GetUnlockGroup().ToString());
            var unlockGroup = reward.GetUnlockGroup().ToString();
            unlockGroup.Replace("_", string.Empty);
            // Appends the enum name to the analytics id; for example, id OFFER with group TH_DUMB
            // gives OFFER_TH_DUMB.
            offerIdToAnalitycs = string.Format("{0}_{1}", offerIdToAnalitycs, reward.GetUnlockGroup().ToString());
        }
        else
        {
            // Without a statue, the sword-and-shield female container is shown by default and no
            // sprite is loaded here.
            ssFemaleImage.SetActive(true);
            dumbImage.SetActive(false);
            hulkaImage.SetActive(false);
            dualMaleImage.SetActive(false);
        }
        classDesc.text = RebornLocalization.GetAndReplace(CLASS_DESC_KEY, "[VALUE]", "1");
        highlighteditems.Initialize(offerContent);
        content.gameObject.SetActive(true);
        highlightedBooster.gameObject.SetActive(false);
        // The offer content is copied field by field into a fresh ChestRewardInfo so the scroll
        // list can show it alongside itemsShown.
        ChestReward.ChestRewardInfo chestRewardInfo = new ChestReward.ChestRewardInfo();
        chestRewardInfo.guaranteeForgeStone = offerContent.guaranteeForgeStone;
        chestRewardInfo.guaranteeResources = offerContent.guaranteeResources;
        chestRewardInfo.fixedItems = offerContent.fixedItems;
        chestRewardInfo.guaranteeStatues = offerContent.guaranteeStatues;
        chestRewardInfo.hardCoinsContent = offerContent.hardCoinsContent;
        chestRewardInfo.guaranteeConsumables = offerContent.guaranteeConsumables;
        chestRewardInfo.guaranteeBoosters = offerContent.guaranteeBoosters;
        chestRewardInfo.guaranteeCustomizationWildCard = offerContent.guaranteeCustomizationWildCard;
        content.Initialize(chestRewardInfo, itemsShown);
        savingPercentageText.text = RebornLocalization.GetAndReplace(SAVE_PERCENTAJE_KEY, "[VALUE]", currentOffer.content.percentageOfSavings.ToString());
        savingPercentageText.ArabicFix();
    }

    public override void Close(bool _withAnimation = true)
    {
        // Hiding and unloading follow the base close; RestartContent also deactivates this
        // layout's GameObject.
        base.Close(true);
        RestartContent();
        Resources.UnloadUnusedAssets();
    }

    public void RestartContent()
    {
        gameObject.SetActive(false);
        highlighteditems.Close();
        content.Close();
        highlightedBooster.Close();
        RestartClassImages();
    }

    public void ConfigureClass(FighterTypeUnlockSO.UnlockGroup unlock)
    {
        // All four containers are hidden first so that only the matching class is visible. A group
        // outside these four cases, such as NONE, leaves every image hidden while the class name
        // is still set.
        ssFemaleImage.SetActive(false);
        dumbImage.SetActive(false);
        hulkaImage.SetActive(false);
        dualMaleImage.SetActive(false);
        // The enum name itself is the localization key, for example TH_DUMB.
        className.text = RebornLocalization.Get(unlock.ToString());
        switch (unlock)
        {
            case FighterTypeUnlockSO.UnlockGroup.SS_FEMALE:
                ssFemaleImage.SetActive(true);
                ssFemale.sprite = Resources.Load<Sprite>(SS_FEMALE_PATH_FULLBODY);
                break;
            case FighterTypeUnlockSO.UnlockGroup.TH_DUMB:
                dumbImage.SetActive(true);
                dumb.sprite = Resources.Load<Sprite>(DUMB_PATH_FULLBODY);
                break;
            case FighterTypeUnlockSO.UnlockGroup.TH_FEMALE:
                hulkaImage.SetActive(true);
                hulka.sprite = Resources.Load<Sprite>(HULKA_PATH_FULLBODY);
                break;
            case FighterTypeUnlockSO.UnlockGroup.DW_MALE:
                dualMaleImage.SetActive(true);
                dualMale.sprite = Resources.Load<Sprite>(DUAL_MALE_PATH_FULLBODY);
                break;
        }
	}

    private void RestartClassImages()
    {
        // Each sprite still attached is unloaded; Images with no sprite are skipped.
        if (hulka.sprite != null)
        {
            Resources.UnloadAsset(hulka.sprite);
        }
        if (ssFemale.sprite != null)
        {
            Resources.UnloadAsset(ssFemale.sprite);
        }
        if (dumb.sprite != null)
        {
            Resources.UnloadAsset(dumb.sprite);
        }
        if (dualMale.sprite != null)
        {
            Resources.UnloadAsset(dualMale.sprite);
        }
    }
}
