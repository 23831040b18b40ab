/*
 * Shows a booster shop panel with three offers and a weapon item scroll, listed either for all
 * fighter classes together or for one class picked with four tab buttons. Open chooses the mode
 * from m_splitItemsInClasses. In split mode it starts on sword-and-shield with that glow lit;
 * otherwise it hides the class buttons and uses the general listing. Each class button clears
 * every glow, lights its own and calls RefreshItemsScroll, which re-initializes the three offer
 * slots and points the scroll at that class's loot table, fighter type and chest reward. Button
 * handlers exist only between OnEnable and OnDisable.
 */
using UnityEngine;

public class BoostFighterContent : MonoBehaviour
{
    /// <summary>
    /// When true, Open shows the class tab buttons and starts on sword-and-shield; when false, only
    /// the combined ALL listing is shown.
    /// </summary>
    [SerializeField]
    private bool m_splitItemsInClasses;
    [SerializeField]
    private GameOfferItemsScroll m_itemsScroll;
    [SerializeField]
    private GameObject m_classesButtons;
    [SerializeField]
    private RebornButton m_swordAndShieldButton;
    [SerializeField]
    private RebornButton m_dualButton;
    [SerializeField]
    private RebornButton m_twoHandsButton;
    [SerializeField]
    private RebornButton m_spearButton;
    [SerializeField]
    private GameObject m_swordAndShieldGlow;
    [SerializeField]
    private GameObject m_twoHandsGlow;
    [SerializeField]
    private GameObject m_dualGlow;
    [SerializeField]
    private GameObject m_spearGlow;

    /// <summary>
    /// Per-class loot tables; RefreshItemsScroll passes the chosen table's GameObject to the
    /// scroll, and m_generalTable serves FighterTypes.ALL.
    /// </summary>
    [SerializeField]
    private AutoWeaponLootTable m_generalTable;
    [SerializeField]
    private AutoWeaponLootTable m_swordAndShieldTable;
    [SerializeField]
    private AutoWeaponLootTable m_dualTable;
    [SerializeField]
    private AutoWeaponLootTable m_twoHandsTable;
    [SerializeField]
    private AutoWeaponLootTable m_spearTable;

    /// <summary>
    /// Offer slots that RefreshItemsScroll fills with the LOW, NORMAL and HIGH booster offers of
    /// the selected class, in that order.
    /// </summary>
    [SerializeField]
    private BoostFighterContentOffer offer1;
    [SerializeField]
    private BoostFighterContentOffer offer2;
    [SerializeField]
    private BoostFighterContentOffer offer3;

    /// <summary>
    /// Each subscription here is paired with a removal in OnDisable, so handlers are attached only
    /// while the panel is active and are not added twice across re-enables.
    /// </summary>
    public void OnEnable()
    {
        m_swordAndShieldButton.OnClickEvent += OnSwordAndShieldButtonClicked;
        m_dualButton.OnClickEvent += OnDualButtonClicked;
        m_twoHandsButton.OnClickEvent += OnTwoHandsButtonClicked;
        m_spearButton.OnClickEvent += OnSpearButtonClicked;
    }

    public void OnDisable()
    {
        m_swordAndShieldButton.OnClickEvent -= OnSwordAndShieldButtonClicked;
        m_dualButton.OnClickEvent -= OnDualButtonClicked;
        m_twoHandsButton.OnClickEvent -= OnTwoHandsButtonClicked;
        m_spearButton.OnClickEvent -= OnSpearButtonClicked;
    }

    /// <summary>
    /// Activates the panel first, which triggers OnEnable and hooks up the class buttons before the
    /// listing is built.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);

        if (m_splitItemsInClasses)
        {
            // Clears any glow left from an earlier visit, so that only the sword-and-shield glow
            // matches the class the scroll starts on.
            TurnOffAllButtons();
            m_swordAndShieldGlow.SetActive(true);
            m_classesButtons.SetActive(true);
            RefreshItemsScroll(FighterTypes.SWORD_SHIELD);
        }
        else
        {
            m_classesButtons.SetActive(false);
            RefreshItemsScroll(FighterTypes.ALL);
        }
    }

    /// <summary>
    /// Closes the scroll before deactivating; the offer slots are closed only by the next
    /// RefreshItemsScroll.
    /// </summary>
    public void Close()
    {
        m_itemsScroll.Close();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the offers and the scroll for one fighter type. For a value outside the five
    /// handled cases, _table and chestReward stay null and weaponType stays ALL, and they are still
    /// passed to the scroll.
    /// </summary>
    private void RefreshItemsScroll(FighterTypes types)
    {
        offer1.Close();
        offer2.Close();
        offer3.Close();

        GameObject _table = null;
        ChestReward.ChestRewardInfo chestReward = null;

        FighterTypes weaponType = FighterTypes.ALL;

        switch (types)
        {
            case FighterTypes.ALL:
                _table = m_generalTable.gameObject;
                weaponType = FighterTypes.ALL;
                offer1.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_ALL_LOW));
                offer2.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_ALL_NORMAL));
                offer3.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_ALL_HIGH));
                // The scroll's chest reward comes from the class's HIGH offer, the same offer
                // shown in offer3.
                chestReward = GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_ALL_HIGH).GetChestReward();
                break;
            case FighterTypes.SWORD_SHIELD:
                weaponType = FighterTypes.SWORD_SHIELD;
                _table = m_swordAndShieldTable.gameObject;
                offer1.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SS_LOW));
                offer2.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SS_NORMAL));
                offer3.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SS_HIGH));
                chestReward = GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SS_HIGH).GetChestReward();
                break;
            case FighterTypes.DUAL_WEAPON:
                weaponType = FighterTypes.DUAL_WEAPON;
                _table = m_dualTable.gameObject;
                offer1.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_DUAL_LOW));
                offer2.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_DUAL_NORMAL));
                offer3.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_DUAL_HIGH));
                chestReward = GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_DUAL_HIGH).GetChestReward();
                break;
            case FighterTypes.TWO_HANDED:
                weaponType = FighterTypes.TWO_HANDED;
                _table = m_twoHandsTable.gameObject;
                offer1.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_TWO_HANDS_LOW));
                offer2.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_TWO_HANDS_NORMAL));
                offer3.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_TWO_HANDS_HIGH));
                chestReward = GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_TWO_HANDS_HIGH).GetChestReward();
                break;
            case FighterTypes.SPEAR:
                weaponType = FighterTypes.SPEAR;
                _table = m_spearTable.gameObject;
                offer1.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SPEAR_LOW));
                offer2.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SPEAR_NORMAL));
                offer3.Initialize(GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SPEAR_HIGH));
                chestReward = GladiatorOffersShopWindows.Instance.GetOfferFromType(NewOffers.BOOSTER_GLAD_SPEAR_HIGH).GetChestReward();
                break;
        }

        // The scroll is closed, then given its table and type, and only then initialized with the
        // reward, so Initialize runs after both settings are in place.
        m_itemsScroll.Close();
        m_itemsScroll.ChangeWeaponsTable(_table);
        m_itemsScroll.ChangeWeaponsType(weaponType);

        m_itemsScroll.Initialize(chestReward);
    }

    /// <summary>
    /// Every class handler follows the same steps: clear all four glows, light its own, then
    /// refresh for its class. The _source argument is not used.
    /// </summary>
    private void OnSwordAndShieldButtonClicked(GameObject _source)
    {
        TurnOffAllButtons();
        m_swordAndShieldGlow.SetActive(true);
        RefreshItemsScroll(FighterTypes.SWORD_SHIELD);
    }

    private void OnDualButtonClicked(GameObject _source)
    {
        TurnOffAllButtons();
        m_dualGlow.SetActive(true);
        RefreshItemsScroll(FighterTypes.DUAL_WEAPON);
    }

    private void OnTwoHandsButtonClicked(GameObject _source)
    {
        TurnOffAllButtons();
        m_twoHandsGlow.SetActive(true);
        RefreshItemsScroll(FighterTypes.TWO_HANDED);
    }

    private void OnSpearButtonClicked(GameObject _source)
    {
        TurnOffAllButtons();
        m_spearGlow.SetActive(true);
        RefreshItemsScroll(FighterTypes.SPEAR);
    }

    /// <summary>
    /// Turns off all four class glows; each caller then turns on exactly one.
    /// </summary>
    private void TurnOffAllButtons()
    {
        m_swordAndShieldGlow.SetActive(false);
        m_dualGlow.SetActive(false);
        m_spearGlow.SetActive(false);
        m_twoHandsGlow.SetActive(false);
    }
}
