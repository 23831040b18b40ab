/*
 * Runs the event offers popup: it fills three offer columns from the current event offer, shows a
 * countdown to the offer's end, and can download the related event's background image. Opening
 * hides map HUD elements and swaps the resource displays depending on whether the WorldMap scene
 * is active. Close reverses that and destroys the columns' reward clones. While a store
 * transaction is pending the window cannot be closed, either by a background click or by Close.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EventOffersWindow : FENLAREXWindow
{
    public Text TimeText;
    public Image eventBackground;
    public EventOfferColum cheapColum;
    public EventOfferColum normalColum;
    public EventOfferColum premiumColum;

    protected SerializableLiveEvent currentSinglePlayerEvent;
    protected OnlineOfferDefinition currentEventOffer;

    // Update is called once per frame
    void Update()
    {
        if (IsOpened)
        {
            double remainingTime = (currentEventOffer.EndDateTime - TimeManager.Instance.GetServerTime()).TotalSeconds;
            // Negative remaining time is clamped to zero, so an expired offer shows zeros.
            TimeText.text = GetPendingTime(Math.Max(0, remainingTime));

            if (ShopManager.Instance.PendingTransactions)
            {
                closeIfBackgroundIsClicked = false;
            } else
            {
                closeIfBackgroundIsClicked = true;
            }
        }
    }

    public bool CanBeOpened()
    {
        return ShopOffersManager.Instance.CurrentEventOffer != null;
    }

    public void Open(string _eventID = null)
    {
        DisableHud();

        // The offer is captured before the parameterless Open runs; despite the cast, that call
        // still dispatches to the override below, so the HUD swapping happens here too.
        currentEventOffer = ShopOffersManager.Instance.CurrentEventOffer;

        ((FENLAREXWindow)this).Open();
        // Stays hidden until a downloaded image arrives in ImageDonwloaded.
        eventBackground.gameObject.SetActive(false);

        if (!string.IsNullOrEmpty(_eventID))
        {
            currentSinglePlayerEvent = LiveEventManager.Instance.GetEventFromId(_eventID);

            if (currentSinglePlayerEvent != null)
            {
                ImageDownloader.Instance.GetImage(currentSinglePlayerEvent.GetImgUrl(), ImageDonwloaded, true);
            }
        }

        // Columns are filled after the base open; an empty or unknown event id still shows all
        // three.
        cheapColum.Init(currentEventOffer.cheapOffer);
        normalColum.Init(currentEventOffer.normalOffer);
        premiumColum.Init(currentEventOffer.premiumOffer);
    }

    public override void Open()
    {
        eventBackground.gameObject.SetActive(false);
        if (SceneManager.GetActiveScene().name != "WorldMap")
        {
            CityHud.Instance.EnableSpecificResources();
            CityHud.Instance.DisableResourcesHud();
        }
        else
        {
            MapHud.Instance.EnableSpecificResources();
        }
        base.Open();
    }

    public override void Close(bool _withAnimation = true)
    {
        // Returning early leaves the HUD, the resources and the reward clones untouched, so a
        // request to close during a purchase has no effect.
        if (ShopManager.Instance.PendingTransactions)
        {
            // Cannot close
            return;
        }

        if (SceneManager.GetActiveScene().name != "WorldMap")
        {
            CityHud.Instance.RestoreResources();
            CityHud.Instance.ActivateResourcesHud();
        }
        else
        {
            MapHud.Instance.RestoreResources();
        }

        this.EnabledHud();
        base.Close(_withAnimation);
        cheapColum.CleanItems();
        normalColum.CleanItems();
        premiumColum.CleanItems();
    }

    public void ImageDonwloaded(Texture2D _image)
    {
        // A download that finishes after the window has closed or been destroyed is ignored.
        if (this == null || !IsOpened)
        {
            return;
        }

        // Builds a sprite over the whole texture with a centered pivot.
        Sprite loadedIconSprite = Sprite.Create(_image, new Rect(0.0f, 0.0f, _image.width, _image.height), new Vector2(0.5f, 0.5f));
        if (loadedIconSprite != null)
        {
            eventBackground.gameObject.SetActive(true);
            eventBackground.sprite = loadedIconSprite;
        }
    }

    /// <summary>
    /// Formats seconds as an optional day count followed by zero-padded hours, minutes and seconds.
    /// For example, 90061 seconds gives 1d 01h 01m 01s, and 59 seconds gives 00h 00m 59s.
    /// Fractional seconds are dropped because only TimeSpan's whole components are used.
    /// </summary>
    public string GetPendingTime(double _seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(_seconds);

        string formattedTime = String.Empty;

        int days = time.Days;
        int hours = time.Hours;

        if (days > 0)
        {
            formattedTime = days + "d ";
        }

        if (hours < 10)
        {
            formattedTime += "0";
        }

        formattedTime = formattedTime + hours + "h ";

        if (time.Minutes < 10)
        {
            formattedTime += "0";
        }

        formattedTime = formattedTime + time.Minutes + "m ";

        if (time.Seconds < 10)
        {
            formattedTime += "0";
        }

        formattedTime = formattedTime + time.Seconds + "s";

        return formattedTime;
    }

    /// <summary>
    /// Only the map HUD is touched, and nothing happens without one; EnabledHud below reverses this
    /// on Close.
    /// </summary>
    public void DisableHud()
    {
        if (MapHud.Instance != null)
        {
            MapHud.Instance.resources.gameObject.SetActive(false);
            MapHud.Instance.hud.gameObject.SetActive(false);
        }
    }

    public void EnabledHud()
    {
        if (MapHud.Instance != null)
        {
            MapHud.Instance.resources.gameObject.SetActive(true);
            MapHud.Instance.hud.gameObject.SetActive(true);
        }
    }
}
