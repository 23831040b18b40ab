/*
 * Shows a city button for the current event offer with a countdown to the offer's end, and opens
 * the offers window for the related single-player event when clicked. Visibility is decided once
 * online initialization is done, either from the initialization event or immediately in OnEnable
 * when initialization has already finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventOffersCityButton : MonoBehaviour
{
    public Text currentTimer;
    public RebornButton button;

    private string eventId;

    private bool IsActive;

    private OnlineOfferDefinition onlineEventOffer;

    DateTime time = DateTime.MinValue;

    private void OnEnable()
    {
        button.OnClickEvent += OnClickButtonHandler;
        GameFSM.OnOnlineInitialized += GameFSM_OnOnlineInitialized;

        if(GameFSM.Instance.IsInitializationDone)
        {
            // Handles initialization that completed before the button was enabled, which the event
            // alone would miss.
            GameFSM_OnOnlineInitialized();
        }
    }

    private void OnDisable()
    {
        button.OnClickEvent -= OnClickButtonHandler;
        GameFSM.OnOnlineInitialized -= GameFSM_OnOnlineInitialized;
    }

    private void GameFSM_OnOnlineInitialized()
    {
        if(ShopOffersManager.Instance.ThereIsAnActiveEventOffer())
        {
            SerializableLiveEvent related_event = null;

            // A previewed single-player event takes precedence over an active one, and only the
            // first entry of either list is used.
            if (LiveEventManager.Instance.ThereIsAPreviewSinglePlayerEvent())
            {
                related_event = LiveEventManager.Instance.previewEvents[0];

            }
            else if (LiveEventManager.Instance.ThereIsAnActiveSinglePlayerEvent())
            {
                related_event = LiveEventManager.Instance.activeEvents[0];
            }

            string fail_text = null;

            if (related_event != null)
            {
                bool can_play = related_event.MeetPrivatePreRequiremenets(out fail_text);

                if (can_play)
                {
                    Initialize(related_event.GetId());
                }
                else
                {
                    // Hiding the object also runs OnDisable, which unsubscribes, so the button
                    // will not re-evaluate on a later initialization event.
                    gameObject.SetActive(false);
                }
            }
            else
            {
                Initialize();
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    } 

    private void Initialize(string _eventId = null)
    {
        eventId = _eventId;

        onlineEventOffer = ShopOffersManager.Instance.CurrentEventOffer;
        time = onlineEventOffer.EndDateTime;
        
        if (onlineEventOffer != null && MustShowButton())
        {
            IsActive = true;
            gameObject.SetActive(true);
        }
        else
        {
            IsActive = false;
            gameObject.SetActive(false);
        }
    }

    public void OnClickButtonHandler(GameObject _source)
    {
        CityHud.Instance.eventOffersWindow.Open(eventId);
    }

    void Update()
    {
        if (IsActive)
        {
            // Counts down against server time; once the time reaches zero the timer stops updating
            // and keeps its last text.
            double remainingTime = (time - TimeManager.Instance.GetServerTime()).TotalSeconds;

            if (remainingTime > 0)
            {
                UpdateTimer(remainingTime, currentTimer);
            } else
            {
                IsActive = false;
            }
        }
    }

    public void UpdateTimer(double _time, Text _timerText)
    {
        // Seconds are cast to float for the shared task date formatter.
        currentTimer.text = Reborn.TaskManaging.Task<TaskTypes>.GetFormatedDate((float)_time);
    }

    private bool MustShowButton()
    {
        return true;
    }
}
