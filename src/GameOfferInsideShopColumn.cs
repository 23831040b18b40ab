/*
 * A shop column that opens a starter pack or special offer. Initialize stores the offer, shows
 * either the countdown or the description, and starts a once-per-second timer. A click opens the
 * offers window with this column's name and title key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameOfferInsideShopColumn : MonoBehaviour {
    public enum TypeOfOffer {
        StarterPack,
        SpecialOffer
    }
    [SerializeField]
    private TypeOfOffer typeOfOffer;
    [SerializeField]
    private RebornButton button; 
    [SerializeField]
    private Text desc;
    [SerializeField]
    private Text timer;

    private const string STARTER_PACK_TITLE_KEY = "STARTER_PACK_TITLE";
    private const string SPECIAL_OFFER_TITLE_KEY = "SPECIAL_OFFER";

    private GameOffer offer;

    public void Initialize(GameOffer _offer) {
        offer = _offer;

        if (!offer.properties.showDuration) {
            timer.gameObject.SetActive(false);
            this.desc.gameObject.SetActive(true);
        } else {
            timer.gameObject.SetActive(true);
            this.desc.gameObject.SetActive(false);
        }

        // The first call comes after zero seconds, then one each second until SetTimer finds the
        // offer expired.
        InvokeRepeating("SetTimer", 0, 1f);
        
    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps one click handler attached while the
    /// component is enabled.
    /// </summary>
    public void OnEnable() {
        button.OnClickEvent += OnButtonClicked;
    }

    public void OnDisable() {
        button.OnClickEvent -= OnButtonClicked;
    }

    void OnButtonClicked(GameObject _source) {
        if(typeOfOffer == TypeOfOffer.StarterPack) {
            GladiatorShopWindows.Instance.OpenOffersWindow("StarterPackColumn", offer, STARTER_PACK_TITLE_KEY);
        } else {
            GladiatorShopWindows.Instance.OpenOffersWindow("SpecialOfferColumn", offer, SPECIAL_OFFER_TITLE_KEY);
        }
    }

    public void SetTimer() {
        // For example, an expiry of 12:00:00 against a server time of 11:58:30 gives 90 seconds,
        // which is formatted for display. A negative span hides the column and stops the
        // repetition.
        TimeSpan ts = offer.properties.expireDate - TimeManager.Instance.GetServerTime();
        if (ts.TotalSeconds < 0) {
            this.gameObject.SetActive(false);
            CancelInvoke("SetTimer");
        } else {
            this.timer.text = Reborn.TaskManaging.Task<ResourceTypes>.GetSpecialFormatedTime((float)ts.TotalSeconds);
        }
    }
}
