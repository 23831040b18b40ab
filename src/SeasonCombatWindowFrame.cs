/*
 * Builds a season-event combat window. Initialize subscribes to the daily-combat reset event and
 * clones one weapon entry per carnival theme weapon path. It then shows the current stage number
 * against the stage count, picks the daily text key by whether the event is completed, and starts
 * a once-per-second timer refresh. UpdateTimer hides the daily block while the event is only being
 * previewed; otherwise it writes the time left, formatted by GetPendingTime. On a reset,
 * OnSeasonDailyCombatReset tears everything down through OnDestroy and calls Initialize again with
 * the stored arguments.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SeasonCombatWindowFrame : MonoBehaviour
{
    public const string DAILY_COMBATS_FINISH_KEY = "DAILY_COMBATS_FINISH_KEY";
    public const string DAILY_COMBATS_RESET_KEY = "DAILY_COMBATS_RESET_KEY";
    public SeasonEventMerchantWindowWeapons weaponTemplate;
    public Text combatsCounter;
    public Text totalCombats;
    public Text dailyCombatsTimer;
    public CustomLocalization dailyCombatsText;
    public CustomLocalization eventDescription;
    public CustomLocalization itemsName;
    public GameObject dayliCombatsGameObject;
    /// <summary>
    /// Holds every cloned weapon object so OnDestroy can destroy them; on a reset the list is
    /// emptied before Initialize refills it.
    /// </summary>
    List<GameObject> garbage = new List<GameObject>();

    SerializableLiveEvent liveEvent;
    SerializableChainedMatch chainedMatch;
    string eventId;

    public void Initialize(SerializableChainedMatch _chainedMatch, SerializableLiveEvent _event, string _eventId)
    {
        LiveEventManager.Instance.OnSeasonEventDailyCombatReset += OnSeasonDailyCombatReset;

        chainedMatch = _chainedMatch;
        eventId = _eventId;
        liveEvent = _event;

        if (liveEvent.ThereIsACanival())
        {
            string[] themeWeaponsPaths = liveEvent.GetCarnival().GetThemeWeaponsPaths();

            for (int i = 0; i < themeWeaponsPaths.Length; i++)
            {
                InstantiateAndInitializeWeapons(themeWeaponsPaths[i]);
            }

            itemsName.SetKey(liveEvent.GetCarnival().GetWindowItemsName());
        }

        LiveEventData liveEventData = GameFSM.gameData.GetLiveEventData(eventId);
        // stageIndex is zero-based, so a saved stageIndex of 2 is shown as "3".
        combatsCounter.text = (liveEventData.stageIndex + 1).ToString();
        totalCombats.text = _chainedMatch.stages.Length.ToString();

        if (GameFSM.gameData.IsEventCompleted(eventId))
            dailyCombatsText.SetKey(DAILY_COMBATS_FINISH_KEY);
        else
            dailyCombatsText.SetKey(DAILY_COMBATS_RESET_KEY);

        eventDescription.SetKey(liveEvent.GetDescKey());

        // The repeat is started by method name, so renaming UpdateTimer would stop the timer
        // without a compile error; it runs at once, then every second.
        InvokeRepeating("UpdateTimer", 0f, 1);
    }

    public void OnDestroy()
    {
        LiveEventManager.Instance.OnSeasonEventDailyCombatReset -= OnSeasonDailyCombatReset;

        for (int i = 0; i < garbage.Count; i++)
        {
            Destroy(garbage[i]);
        }

        CancelInvoke("UpdateTimer");
    }

    public void UpdateTimer()
    {
        if (liveEvent.CanBePreviewed() && !liveEvent.HasStarted())
        {
            dayliCombatsGameObject.SetActive(false);
            return;
        }

        dayliCombatsGameObject.SetActive(true);


        // The cast requires the event's live matches to be the random kind; any other type throws
        // InvalidCastException on each tick.
        SerializableLiveMatchesRandom matchsRandom = (SerializableLiveMatchesRandom)liveEvent.GetLiveMatches();
        double remaining = matchsRandom.GetCurrentTimeLeftToResetDailyCombats(liveEvent);

        dailyCombatsTimer.text = GetPendingTime(remaining);
    }

    /// <summary>
    /// Days appear only when non-zero, and hours always appear; for example, 93784 seconds becomes
    /// "1d 02h 03m 04s", and 3725 becomes "01h 02m 05s".
    /// </summary>
    public string GetPendingTime(double _seconds)
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds(_seconds);

        string str = string.Empty;
        int day = t.Days;
        int hour = t.Hours;

        if (day > 0)
        {
            str = day + "d ";
        }

        // Hours, minutes and seconds are padded to two digits; days are not padded.
        if (hour < 10)
            str += "0";

        str += hour + "h ";

        if (t.Minutes < 10)
            str += "0";

        str += t.Minutes + "m ";

        if (t.Seconds < 10)
            str += "0";

        str += t.Seconds + "s";

        return str;
    }

    /// <summary>
    /// Rebuilds the window after a daily reset, dropping the subscription, timer and weapon copies
    /// first because Initialize adds them again.
    /// </summary>
    public void OnSeasonDailyCombatReset()
    {
        OnDestroy();
        // OnDestroy destroys the clones but leaves their references in the list, so it is cleared
        // here before Initialize adds the new ones.
        garbage.Clear();
        Initialize(chainedMatch, liveEvent, eventId);
    }

    public void InstantiateAndInitializeWeapons(string weaponPath)
    {
        // The template is switched on only while it is copied, so the clone starts active, and
        // then switched off again so the template itself stays hidden.
        weaponTemplate.gameObject.SetActive(true);

        SeasonEventMerchantWindowWeapons weapon = Instantiate(weaponTemplate);
        // The clone sits beside the template under the same parent, with its position and scale
        // reset.
        weapon.transform.SetParent(weaponTemplate.transform.parent);
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localScale = Vector3.one;

        weapon.Initialize(weaponPath);

        garbage.Add(weapon.gameObject);

        weaponTemplate.gameObject.SetActive(false);
    }
}
