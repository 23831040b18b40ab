/*
 * A city button for the starter pack or the special offer. Initialize decides whether the button's
 * GameObject is shown, hides tutorial-sensitive children while a tutorial runs, and starts a
 * per-second countdown. It runs again whenever ShopOffersManager reports offers configured or a
 * purchase succeeds, so the button's visibility follows consumption. A click raises OnOpenStore
 * before opening the shop in offer mode.
 */
using System;
using System.Collections.Generic;
using Reborn;
using UnityEngine;
using UnityEngine.UI;

public class GameOffersButton : MonoBehaviour {
    public enum TypeOfOffer {
        StarterPack,
        SpecialOffer
    }
    [SerializeField]
    private TypeOfOffer typeOfOffer;
    [SerializeField]
    private RebornButton button;

    [SerializeField]
    private Text timer;

    private const string STARTER_PACK_KEY = "STARTER_PACK_TITLE";
    private const string SPECIAL_OFFER_KEY = "SPECIAL_OFFER";
    private bool disabledByNewSHop;
    /// <summary>
    /// Backing delegate for OnOpenStore. The explicit add and remove accessors send subscriptions
    /// here, so OnClickButton can check it for null and invoke it.
    /// </summary>
    private event OpenStore evt;

    public delegate void OpenStore();
    public event OpenStore OnOpenStore {
        add {
            evt += value;
        }
        remove {
            evt -= value;
        }
    }

    private GameOffer currentOffer;
    public List<GameObject> gameObjetsToDeactivateDurinTutorials = new List<GameObject>();

    /// <summary>
    /// These subscriptions are removed in OnDestroy, which checks each manager instance for null
    /// before unsubscribing.
    /// </summary>
    public void Start() {
        ShopOffersManager.Instance.OnOfferConfigure += OnShopOfferConfigue;
        ShopManager.Instance.OnGHPurchaseSuccesfull += OnBuyItemSuccess;
    }

    public void Initialize() {
        if(typeOfOffer == TypeOfOffer.StarterPack) {
            if(ShopOffersManager.ThereIsAStarterPack()) {
                currentOffer = ShopOffersManager.Instance.GetStarterPack();
                // A starter pack shows if it can be bought repeatedly or has not yet been
                // consumed. Otherwise the button hides, and the method returns before the tutorial
                // and timer steps.
                if(currentOffer.properties.allowMultiplePurchases || !GameFSM.gameData.isStarterPackConsumed) {
                    EnableButton();
                } else {
                    DisableButton();
                    return;
                }

            } else {
                DisableButton();
                return;
            }

        } else {
            if(ShopOffersManager.ThereIsASpecialOffer()) {
                currentOffer = ShopOffersManager.Instance.GetSpecialOffer();

                // Special offers are tracked per campaign: an offer counts as consumed when its
                // consumeId is in the saved list of consumed campaign ids.
                bool campaingConsumed = GameFSM.gameData.specialOffersCampaingsIdConsumed.Contains(currentOffer.properties.consumeId);

                if(currentOffer.properties.allowMultiplePurchases || !campaingConsumed) {
                    EnableButton();
                } else {
                    DisableButton();
                    return;
                }
            } else {
                DisableButton();
                return;
            }
        }

        // Only the listed child objects are toggled, so the button itself stays active during a
        // tutorial.
        if(GameFSM.Instance.IsTutorialActive()) {
            ToggleButton(false);
        } else {            
            ToggleButton(true);
        }
        InvokeRepeating("SetTimer", 0, 1f);
        if(currentOffer.properties.showDuration) {
            timer.gameObject.SetActive(true);
        } else {
            timer.gameObject.SetActive(false);
        }
    }

    public void OnEnable() {
        button.OnClickEvent += OnClickButton;
    }

    public void OnDisable() {
        button.OnClickEvent -= OnClickButton;
    }

    public void OnDestroy() {
        if(ShopOffersManager.Instance != null) {
            ShopOffersManager.Instance.OnOfferConfigure -= OnShopOfferConfigue;
        }

        if(ShopManager.Instance != null) {
            ShopManager.Instance.OnGHPurchaseSuccesfull -= OnBuyItemSuccess;
        }
    }

    private void EnableButton() {
        this.gameObject.SetActive(true);
    }

    public void DisableButton() {
        this.gameObject.SetActive(false);
    }

    public void SetTimer() {
        TimeSpan ts = currentOffer.properties.expireDate - TimeManager.Instance.GetServerTime();
        // Once the expiry passes, the whole button hides and the repeating call is cancelled.
        // Until then the remaining seconds are formatted with GetFormatedDate.
        if(ts.TotalSeconds < 0) {
            this.gameObject.SetActive(false);
            CancelInvoke("SetTimer");
        } else {
            this.timer.text = Reborn.TaskManaging.Task<ResourceTypes>.GetFormatedDate((float)ts.TotalSeconds);
        }
    }

    public void ToggleButton(bool _toggle) {
        for(int i = 0; i < this.gameObjetsToDeactivateDurinTutorials.Count; i++) {
            this.gameObjetsToDeactivateDurinTutorials[i].SetActive(_toggle);
        }
    }

    void OnClickButton(GameObject _source) {
        if(evt != null) {
            evt();
        }
        if(typeOfOffer == TypeOfOffer.StarterPack) {
            ShopManager.Instance.OpenShopWindows(ShopOpenModes.OFFER, "CityButton", currentOffer, STARTER_PACK_KEY);
        } else {
            ShopManager.Instance.OpenShopWindows(ShopOpenModes.OFFER, "CityButton", currentOffer, SPECIAL_OFFER_KEY);
        }
    }

    void OnShopOfferConfigue()
    {
        Initialize();
    }

    
    private void OnBuyItemSuccess(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId, InAppValidator.ValidationResponses validationResponse) {
        Initialize();
    }
}
