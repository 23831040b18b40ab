/*
 * Manages the shop's timed offers: the weekly special offer, the attribution gift and the
 * server-listed event offers. Initialize takes the special offer either from an editor debug entry
 * or from two weekday windows in the live remote settings. SaveSpecialOffer stores it in game data
 * and initializes it, raising OnOfferConfigure when done. The attribution gift comes from a
 * DeltaDNA engagement whose parameters are parsed into GameOfferProperties and turned into a
 * pending gift reward. Event offers are read from an online collection, and the current one is
 * chosen by server time. The class also keeps the id, campaign id and content of the last bought
 * offer between setter and getter calls.
 */
using DeltaDNA;
using HSMiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShopOffer
{
    public ChestReward.ChestRewardInfo m_chestReward = new ChestReward.ChestRewardInfo();
    public DateTime m_expiredDate;
    public string m_inAppId;
    public bool m_isExpired;
}

public class ShopOffersManager : MonoBehaviour
{
    /// <summary>
    /// Name of the DeltaDNA decision point requested for the attribution gift.
    /// </summary>
    private const string ATRIBUTION_GIFT_DECISION_POINT = "Pridenor";
    private const string SSFEMALE_STATUE_PATH = "Statues/Fighter_Statue_SS_Female";
    private const string DUMB_STATUE_PATH = "Statues/Fighter_Statue_TH_Dumb";
    private const string HULKA_STATUE_PATH = "Statues/Fighter_Statue_TH_Female";
    private const string DUAL_MALE_STATUE_PATH = "Statues/Fighter_Statue_DW_Male";
    private const string EVENT_OFFERS_COLLECTION = "eventOffers";

    #region Public Fields

    public delegate void OfferConfigure();
    /// <summary>
    /// Raised once a special offer has finished initializing, whether or not it succeeded;
    /// isSpecialOfferSet carries the outcome.
    /// </summary>
    public event OfferConfigure OnOfferConfigure;

    /// <summary>
    /// Event offers from the last collection download; each download replaces the list as a whole
    /// rather than merging into it.
    /// </summary>
    public List<OnlineOfferDefinition> m_totalOffers = new List<OnlineOfferDefinition>();
    public GameOffer m_currentStarterPack = new GameOffer();
    public GameOffer m_currentSpecialOffer = new GameOffer();
    public ChestRewardGenerator m_rewardGenerator;

    #endregion

    #region Serializable Fields

    [SerializeField]
    private GameOfferProperties m_debugSpecialOffer;
    [SerializeField]
    private string m_debugSpecialOfferEndDate;

    #endregion

    #region Static Fields

    private static ShopOffersManager instance;

    #endregion

    #region attributes for consume

    private string m_bougthOfferId;
    /// <summary>
    /// Starts empty so GetConsumeOfferId returns an empty string, not null, before the first
    /// SetConsumeOfferId call.
    /// </summary>
    private string m_bougthOfferConsumeCampaingId = string.Empty;
    private ChestReward.ChestRewardInfo m_bougthOfferContent = new ChestReward.ChestRewardInfo();

    #endregion

    #region Special Offer Constants

    /// <summary>
    /// Monday-first order: indices run from 0 for Monday to 6 for Sunday, unlike DayOfWeek, where
    /// Sunday is 0. The window arithmetic in DownloadSpecialOffer relies on this order.
    /// </summary>
    readonly DayOfWeek[] m_daysOfTheWeek = new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };

    #endregion

    #region Public Properties

    public static ShopOffersManager Instance
    {
        get
        {
            // Lazily finds the scene instance. OnDestroy clears it, so the next access searches
            // again instead of returning a destroyed object.
            if (instance == null)
            {
                instance = FindObjectOfType<ShopOffersManager>();
            }

            return instance;
        }
    }

    #endregion

    #region Unity Methods

    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    #region Public Methods


    public void Initialize()
    {
        // The debug path needs a parseable end date, since DateTime.Parse throws on a bad string.
        // The event offers download runs in both cases.
        if (Application.isEditor && !string.IsNullOrEmpty(m_debugSpecialOffer.id))
        {
            m_debugSpecialOffer.expireDate = DateTime.Parse(m_debugSpecialOfferEndDate).ToUniversalTime();
            SaveSpecialOffer(m_debugSpecialOffer);
        }
        else
        {
            DownloadSpecialOffer();
        }
        DownloadEventOffers();
    }

    /// <summary>
    /// The event offer that runs at the server time, if any.
    /// </summary>
    public OnlineOfferDefinition CurrentEventOffer
    {
        get
        {
            DateTime now = TimeManager.Instance.GetServerTime();
            // Start is inclusive and end exclusive. When windows overlap, the first offer in list
            // order wins; null means no offer is running.
            return m_totalOffers.Find(_offer => _offer.StartDateTime <= now && now < _offer.EndDateTime);
        }
    }

    public bool ThereIsAnActiveEventOffer()
    {
        return CurrentEventOffer != null;
    }

    /// <summary>
    /// Reads the event offers of the server's collection; without an answer there are none.
    /// </summary>
    private void DownloadEventOffers()
    {
        FENLAREXOnlineManager.Instance.GetCollection(EVENT_OFFERS_COLLECTION, (_response, _offers) =>
        {
            // Each entry's JSON is read with JsonUtility, so its fields must match
            // OnlineOfferDefinition. Until this callback runs, the previous list (empty at start)
            // stays in place.
            m_totalOffers = _offers == null ? new List<OnlineOfferDefinition>() : _offers.ConvertAll(_offer => JsonUtility.FromJson<OnlineOfferDefinition>(_offer.JSON));
        });
    }

    public void DownloadAtributionGift(Action<bool> callback)
    {
        // An already claimed gift skips the request and reports true. Otherwise the callback
        // reports only whether properties arrived, not whether the gift was stored.
        if (!GameFSM.gameData.isClaimedAttributionGift)
        {
            GetGameOfferPropertiesFromDeltaDna(ATRIBUTION_GIFT_DECISION_POINT,
                (GameOfferProperties _gameOfferProperties, bool _requestError) =>
                {
                    if (_gameOfferProperties != null)
                        SaveAtributionGift(_gameOfferProperties);

                    if (callback != null)
                    {
                        callback(_gameOfferProperties != null);
                    }
                }
            );
        }
        else
        {
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    public static bool ThereIsAStarterPack()
    {
        return GameFSM.gameData.isStarterPackSet;
    }

    public GameOffer GetStarterPack()
    {
        return m_currentStarterPack;
    }

    public static bool ThereIsASpecialOffer()
    {
        // SaveSpecialOffer clears this flag and sets it again only from the result of the offer's
        // initialization.
        return GameFSM.gameData.isSpecialOfferSet;
    }

    public GameOffer GetSpecialOffer()
    {
        return m_currentSpecialOffer;
    }

    public void SetBoughtOfferId(string offerId)
    {
        m_bougthOfferId = offerId;
    }

    public string GetBoughtOfferId()
    {
        // Never returns null: a null or empty stored id comes back as an empty string.
        string offerId = string.Empty;
        if (!string.IsNullOrEmpty(m_bougthOfferId))
        {
            offerId = m_bougthOfferId;
        }
        return offerId;
    }

    public void SetConsumeOfferId(string offerConsumeId)
    {
        m_bougthOfferConsumeCampaingId = offerConsumeId;
    }

    public string GetConsumeOfferId()
    {
        return m_bougthOfferConsumeCampaingId;
    }

    public void SetBoughtOfferContent(ChestReward.ChestRewardInfo offer)
    {
        m_bougthOfferContent = offer;
    }
    public ChestReward.ChestRewardInfo GetBoughtOfferContent()
    {
        return m_bougthOfferContent;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Downloads the game offer properties from the passed in delta dna event.
    /// </summary>
    /// <param name="decisionPoint">The decision point event name used for the new engagement.</param>
    /// <param name="onComplete">Callback method that it will be invoked when the request has finished.</param>
    private static void GetGameOfferPropertiesFromDeltaDna(string decisionPoint, Action<GameOfferProperties, bool> onComplete)
    {
		Engagement engagement = new Engagement(decisionPoint);

        // Each branch calls onComplete once when it is set. requestError is forwarded only when
        // the response has no parameters entry; every other branch reports false.
        DDNA.Instance.RequestEngagement(engagement, (Dictionary<string, object> response, bool requestError) =>
            {
                GameOfferProperties gameOfferProperties = null;

                var data = Json.Serialize(response);
                object obj = "";
                bool hasPropery = response.TryGetValue("parameters", out obj);
                if (hasPropery)
                {
                    Dictionary<string, string> offerParameters = new Dictionary<string, string>();
                    Dictionary<string, object> parameterslist = (Dictionary<string, object>)obj;
                    if (parameterslist != null)
                    {
                        foreach (KeyValuePair<string, object> pair in parameterslist)
                        {
                            // Values are stored as strings for
                            // GetGameOfferPropertiesFromDictionary to parse.
                            offerParameters.Add(pair.Key, pair.Value.ToString());
                        }

                        //Add all parameters and then create game offer with them
                        if (offerParameters.Count > 0)
                        {
                            object objEventParams = "";
                            // Event parameters are merged into the same dictionary with Add, which
                            // throws on a key already taken from parameters. Properties are built
                            // only when eventParams exists; without it, the callback gets null
                            // even though parameters were present.
                            hasPropery = response.TryGetValue("eventParams", out objEventParams);
                            if (hasPropery)
                            {
                                var eventParamslist = (Dictionary<string, object>)objEventParams;
                                foreach (KeyValuePair<string, object> pair in eventParamslist)
                                {
                                    offerParameters.Add(pair.Key, pair.Value.ToString());
                                }
                                gameOfferProperties = GetGameOfferPropertiesFromDictionary(offerParameters);
                            }

                            if (onComplete != null)
                            {
                                onComplete(gameOfferProperties, false);
                            }
                        }
                        else
                        {
                            if (onComplete != null)
                            {
                                onComplete(null, false);
                            }
                        }
                    }
                    else
                    {
                        if (onComplete != null)
                        {
                            onComplete(null, false);
                        }
                    }
                }
                else
                {
                    if (onComplete != null)
                    {
                        onComplete(null, requestError);
                    }
                }
        });
    }

    /// <summary>
    /// Gets the game offer properties from passed in data.
    /// </summary>
    /// <returns>The game offer properties.</returns>
    /// <param name="offerParameters">Dictionary with the different values.</param>
    private static GameOfferProperties GetGameOfferPropertiesFromDictionary(Dictionary<string, string> offerParameters)
    {
        // Builds properties from flat string keys. Each key is optional, and a missing or
        // unparseable value leaves that field at its default. A well-formed date in
        // responseEngagementName overrides the expiry derived from offerInfoDuration.
        string value;
        GameOfferProperties gameOfferProperties = new GameOfferProperties();

        bool hasValue = offerParameters.TryGetValue("offerInfoId", out value);
        if (hasValue)
            gameOfferProperties.id = value;

        hasValue = offerParameters.TryGetValue("offerInfoDuration", out value);
        if (hasValue)
        {
            int days=0;
            int hours=0;
            int dotLocationDays=0;
            // Duration strings look like '2d5h', '3d' or '5h': days are the digits before 'd', and
            // hours are the digits between 'd' and 'h'. For '2d5h', 'd' is at index 1, so days =
            // 2; 'h' is at index 3, so Substring(2, 1) gives hours = 5. For '5h', the hours come
            // from Substring(0, 1).
            if (value.Contains("d"))
            {
                dotLocationDays = value.IndexOf('d');
              bool correct= int.TryParse(value.Substring(0, dotLocationDays),out days);
            }
            if (value.Contains("h"))
            {
                var dotLocationHours = value.IndexOf('h');
                string hoursString;
                if (dotLocationDays>0)
                {
                    hoursString = value.Substring(dotLocationDays + 1, dotLocationHours - dotLocationDays-1);
                }
                else
                {
                    hoursString = value.Substring(0, dotLocationHours);
                } 
                int.TryParse(hoursString,out hours);
            }

            // The expiry counts from server time; for example, '2d5h' gives now plus 2 days and 5
            // hours, and a value with neither letter gives now.
            DateTime expireDate = TimeManager.Instance.GetServerTime();
            expireDate = expireDate.AddDays(days);
            expireDate = expireDate.AddHours(hours);
            gameOfferProperties.expireDate = expireDate;
        }

        hasValue = offerParameters.TryGetValue("offerInfoShowDuration", out value);
        if (hasValue)
        {
            bool auxBool;
            bool parseResult = bool.TryParse(value, out auxBool);
            if (parseResult)
                gameOfferProperties.showDuration = auxBool;
        }

        hasValue = offerParameters.TryGetValue("offerInfoInApp1Id", out value);
        if (hasValue)
            gameOfferProperties.inApp1Id = value;

        hasValue = offerParameters.TryGetValue("offerInfoInApp2Id", out value);
        if (hasValue)
            gameOfferProperties.inApp2Id = value;

        hasValue = offerParameters.TryGetValue("offerInfoInApp3Id", out value);
        if (hasValue)
            gameOfferProperties.inApp3Id = value;

        hasValue = offerParameters.TryGetValue("offerInfoAllowMultiplePurchases", out value);
        if (hasValue)
        {
            bool auxBool;
            bool parseResult = bool.TryParse(value, out auxBool);
            if (parseResult)
                gameOfferProperties.allowMultiplePurchases = auxBool;
        }

        // Without responseEngagementName there is no consume id, and the duration-based expiry
        // stands.
        hasValue = offerParameters.TryGetValue("responseEngagementName", out value);
        if (!hasValue)
            return gameOfferProperties;

        gameOfferProperties.consumeId = value;

        // The engagement name is expected as 'name#date' with exactly one '#'. The whole string,
        // date included, stays as the consume id.
        var values = value.Split('#');
        if (values.Length != 2)
            return gameOfferProperties;

        string[] dateAndTime = values[1].Split(' ');

        // A date and time separated by a single space must be 'Y-M-D h:m:s'. Any other token count
        // falls to the date-only branch, which reads the first token as 'Y-M-D' and gives
        // midnight. new DateTime throws on out-of-range parts such as month 13.
        if (dateAndTime.Length == 2)
        {
            var dates = dateAndTime[0].Split('-');
            var hours = dateAndTime[1].Split(':');

            if (dates.Length != 3 || hours.Length != 3)
            {
                return gameOfferProperties;
            }
			int yyyy, mm, dd, h, m, s;
			if (!int.TryParse(dates [0], out yyyy) || !int.TryParse (dates [1], out mm) || !int.TryParse (dates [2], out dd))
				return gameOfferProperties;
			
			if (!int.TryParse (hours [0], out h) || !int.TryParse (hours [1], out m) || !int.TryParse (hours [2], out s))
				return gameOfferProperties;

			// The parsed date replaces the duration-based expiry.
			DateTime cDate = new DateTime (yyyy, mm, dd, h, m, s);
			gameOfferProperties.expireDate = cDate;
        }
        else
        {
            var dates = dateAndTime[0].Split('-');

            if (dates.Length != 3)
            {
                return gameOfferProperties;
            }
			int yyyy, mm, dd;
			if (!int.TryParse (dates [0], out yyyy) || !int.TryParse (dates [1], out mm) || !int.TryParse (dates [2], out dd))
				return gameOfferProperties;
			DateTime cDate = new DateTime (yyyy, mm, dd);
			gameOfferProperties.expireDate = cDate;
        }


        return gameOfferProperties;
    }

    public RewardsRegistry CreateReward(ChestReward.ChestRewardInfo chestReward, string chestModelPath)
    {
        // Rewards scale with the player's tweaked fighter metalevel, read from game data at call
        // time.
        int metalevel = GameFSM.gameData.GetFightersTweakedMetalevel();

        return m_rewardGenerator.GenerateReward(chestReward, metalevel, chestModelPath, false, true);
    }

    private void DownloadSpecialOffer()
    {
        // Checks offer 1's weekday window first and offer 2's only when offer 1 does not apply.
        // When neither applies, an empty GameOfferProperties is still passed to SaveSpecialOffer.
        GameSettingsSO settings = RemoteSettingsController.Instance.LiveSettings;
        DateTime dateNow = TimeManager.Instance.GetServerTime();

        int offer1StartDayIndex = GetDayOfTheWeekIndex(GetDayOfTheWeek(settings.Offer1StartDay));
        int offer1EndDayIndex = GetDayOfTheWeekIndex(GetDayOfTheWeek(settings.Offer1FinishDay));
        int todayIndex = GetDayOfTheWeekIndex(dateNow.DayOfWeek);
        int todayHour = dateNow.Hour;
        GameOfferProperties gameOfferProperties = new GameOfferProperties();

        // A window that wraps past Sunday has its end moved into the next week: end + start + (7 -
        // start) equals end + 7. For example, start Friday (4) and end Monday (0) give 0 + 4 + 3 =
        // 7.
        if (offer1EndDayIndex < offer1StartDayIndex)
        {
            offer1EndDayIndex += offer1StartDayIndex + (m_daysOfTheWeek.Length - offer1StartDayIndex);
        }
        // Offer 1 applies from its start day (after its start hour) up to its end day.
        if ((todayIndex > offer1StartDayIndex || (todayIndex == offer1StartDayIndex && todayHour > settings.Offer1StartHour)) && todayIndex <= offer1EndDayIndex)
        {
            // Reached when today is after the start day, or on the start day with the hour
            // strictly past the start hour, and today is not after the end day. With start hour
            // 10, 10:45 fails because Hour is 10. The end hour only shapes the expiry.
            gameOfferProperties = GetOfferFromData(offer1StartDayIndex, offer1EndDayIndex, settings.Offer1StartHour, settings.Offer1FinishHour, settings.Offer1Name,
                settings.Offer1Id, settings.Offer1ShowDuration, settings.Offer1InApp1, settings.Offer1InApp2, settings.Offer1InApp3, settings.Offer1MultiPurchase);
        }
        else
        {
            int offer2StartDayIndex = GetDayOfTheWeekIndex(GetDayOfTheWeek(settings.Offer2StartDay));
            int offer2EndDayIndex = GetDayOfTheWeekIndex(GetDayOfTheWeek(settings.Offer2FinishDay));
            // Same wrap and window rules as offer 1.
            if (offer2EndDayIndex < offer2StartDayIndex)
            {
                offer2EndDayIndex += offer2StartDayIndex + (m_daysOfTheWeek.Length - offer2StartDayIndex);
            }
            if ((todayIndex > offer2StartDayIndex || (todayIndex == offer2StartDayIndex && todayHour > settings.Offer2StartHour)) && todayIndex <= offer2EndDayIndex)
            {
                gameOfferProperties = GetOfferFromData(offer2StartDayIndex, offer2EndDayIndex, settings.Offer2StartHour, settings.Offer2FinishHour, settings.Offer2Name,
                settings.Offer2Id, settings.Offer2ShowDuration, settings.Offer2InApp1, settings.Offer2InApp2, settings.Offer2InApp3, settings.Offer2MultiPurchase);
            }
        }

        SaveSpecialOffer(gameOfferProperties);
    }

    private GameOfferProperties GetOfferFromData(int offerStartDayIndex, int offerEndDayIndex, int offerStartHour, int offerEndHour, string offerName,
                                                string offerId, bool offerShowDuration, string offerInApp1, string offerInApp2, string offerInApp3, bool offerMultipurchase)
    {
        // Expiry and start are rebuilt from today's index: the expiry is today plus (end - today)
        // days at the end hour, and the start is today minus (today - start) days at the start
        // hour.
        DateTime currentDate = TimeManager.Instance.GetServerTime();
        int todayIndex = GetDayOfTheWeekIndex(currentDate.DayOfWeek);
        GameOfferProperties gameOfferProperties = new GameOfferProperties()
        {
            id = offerId,
            showDuration = offerShowDuration,
            inApp1Id = offerInApp1,
            inApp2Id = offerInApp2,
            inApp3Id = offerInApp3,
            allowMultiplePurchases = offerMultipurchase,
        };

        // For example, on Saturday (5) in a Friday-to-Monday window stored as 4..7, the expiry is
        // 2 days ahead at the end hour and the start goes back 1 day to Friday at the start hour.
        gameOfferProperties.expireDate = currentDate.AddDays((offerEndDayIndex - todayIndex));
        gameOfferProperties.expireDate = new DateTime(gameOfferProperties.expireDate.Year, gameOfferProperties.expireDate.Month,
                                                gameOfferProperties.expireDate.Day, offerEndHour, 0, 0);
        gameOfferProperties.consumeId = offerName;
        TimeSpan span = new TimeSpan((todayIndex - offerStartDayIndex), 0, 0, 0 );
        DateTime startOfferDate = currentDate.Subtract(span);
        startOfferDate = new DateTime(startOfferDate.Year, startOfferDate.Month, startOfferDate.Day, offerStartHour, 0, 0);
        // The A/B-test id joins the start and expiry around '_SpecialOffer_', each formatted with
        // DateTime's default current-culture string.
        string gamePlayId = $"{startOfferDate.ToString()}_SpecialOffer_{gameOfferProperties.expireDate.ToString()}";
        EventTracker.Instance.AbTest(offerName, gamePlayId);
        return gameOfferProperties;
    }

    private void SaveSpecialOffer(GameOfferProperties gameOfferProperties)
    {
        // Cleared before anything else, so the flag reads as set only after initialization reports
        // success.
        GameFSM.gameData.isSpecialOfferSet = false;

        // A null argument keeps whatever special offer is already stored in game data, which is
        // then checked below.
        if (gameOfferProperties != null)
            GameFSM.gameData.SetSpecialOfferInfo(gameOfferProperties);

        if (!GameFSM.gameData.ThereIsASpecialOffer())
            return;

        m_currentSpecialOffer.properties = GameFSM.gameData.GetSpecialOfferProperties();
        // Only an unexpired offer is initialized; an expired one is removed from game data.
        if (m_currentSpecialOffer.properties.expireDate > TimeManager.Instance.GetServerTime())
        {
            // The callback records the outcome, notifies OnOfferConfigure listeners and tracks the
            // engagement, in that order.
            m_currentSpecialOffer.Initialize((bool _succes) =>
            {
                GameFSM.gameData.isSpecialOfferSet = _succes;
                if (OnOfferConfigure != null)
                {
                    OnOfferConfigure();
                }
                EventTracker.Instance.EngageCustom(m_currentSpecialOffer.properties);
            });
        }
        else
        {
            GameFSM.gameData.specialOfferProperties = null;
        }
    }

    private void SaveAtributionGift(GameOfferProperties gameOfferProperties)
    {
        if (gameOfferProperties == null)
            return;

        GameOffer atributionGift = new GameOffer() { properties = gameOfferProperties };
        // Nothing is stored when initialization fails, so the gift stays unclaimed and
        // DownloadAtributionGift requests it again on its next call.
        atributionGift.Initialize((bool succes) =>
        {
            if (!succes)
                return;

            // The gift is built from the offer1 content with the gift chest model. It is flagged
            // as a gift and queued as a pending reward, and the claimed flag is set with it.
            RewardsRegistry rewardInfo = CreateReward(atributionGift.content.offer1, "Gift_Chest");
            rewardInfo.isAGift = true;

            GameFSM.gameData.isClaimedAttributionGift = true;
            GameFSM.gameData.StorePendingReward(rewardInfo);

            EventTracker.Instance.EngageCustom(gameOfferProperties);
        });
    }

    private static DayOfWeek GetDayOfTheWeek(string dayOfTheWeek)
    {
        // Exact, case-sensitive English day names map to DayOfWeek; null or any other text falls
        // back to Friday.
        DayOfWeek dayOfWeek = DayOfWeek.Friday;

        if (dayOfTheWeek != null)
        {
            switch (dayOfTheWeek)
            {
                case "Monday":
                    dayOfWeek = DayOfWeek.Monday;
                    break;
                case "Tuesday":
                    dayOfWeek = DayOfWeek.Tuesday;
                    break;
                case "Wednesday":
                    dayOfWeek = DayOfWeek.Wednesday;
                    break;
                case "Thursday":
                    dayOfWeek = DayOfWeek.Thursday;
                    break;
                case "Friday":
                    dayOfWeek = DayOfWeek.Friday;
                    break;
                case "Saturday":
                    dayOfWeek = DayOfWeek.Saturday;
                    break;
                case "Sunday":
                    dayOfWeek = DayOfWeek.Sunday;
                    break;
            }
        }

        return dayOfWeek;
    }

    private int GetDayOfTheWeekIndex(DayOfWeek day)
    {
        int result = 0;
        // Scans all seven entries; a day not listed would give 0 (Monday), though every DayOfWeek
        // value is listed.
        for (int i = 0; i < m_daysOfTheWeek.Length; ++i)
        {
            if (day == m_daysOfTheWeek[i])
            {
                result = i;
            }
        }

        return result;
    }

    public static string GetUnlockClassStatuePath(FighterTypeUnlockSO.UnlockGroupSerializableContent unlock)
    {
        string path = string.Empty;
        // unlock must not be null. Groups other than these four, NONE included, give an empty
        // path.
        switch (unlock.unlockGroup)
        {
            case FighterTypeUnlockSO.UnlockGroup.SS_FEMALE:
                path = SSFEMALE_STATUE_PATH;
                break;
            case FighterTypeUnlockSO.UnlockGroup.TH_DUMB:
                path = DUMB_STATUE_PATH;
                break;
            case FighterTypeUnlockSO.UnlockGroup.TH_FEMALE:
                path = HULKA_STATUE_PATH;
                break;
            case FighterTypeUnlockSO.UnlockGroup.DW_MALE:
                path = DUAL_MALE_STATUE_PATH;
                break;
        }
        return path;
    }
    #endregion
}
