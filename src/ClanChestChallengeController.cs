/*
 * Drives a weekly clan chest challenge: it works out the clan's reward goals, asks the online
 * manager to create or fetch the challenge, and turns the server's answers into a
 * ClanChestChallengeState. Initialize is the hub; score posts, server messages and finish calls
 * all end in RefreshChallenge or Initialize, which re-read the clan and the challenge. The fetched
 * ClanChestChallenge and the three current goals are shared state that the UI reads through
 * Instance after onRefresChallenge fires. Reward tier is judged from the sum of all leaderboard
 * scores against the three goals, and consuming a challenge writes the end message, analytics and
 * the saved game before clearing it.
 */
using System;
using System.Linq;
using VALVAVEL.Utils;
using GameSparks.Api.Messages;
using UnityEngine;

/// <summary>
/// One row of a challenge leaderboard; values are fixed by the constructor and only read
/// afterwards, for score sums, user lookups and the end message text.
/// </summary>
[Serializable]
public class ClanChestChallengeLeaderBoardEntry
{
    [SerializeField]
    private int m_position;

    [SerializeField]
    private string m_playerName;

    [SerializeField]
    private int m_score;
    
    [SerializeField]
    private string m_userID;
    
    public int Position { get { return m_position; } }
    
    public string PlayerName { get { return m_playerName; } }
    
    public int Score { get { return m_score; } }

    public string UserID { get { return m_userID; } }
    
    public ClanChestChallengeLeaderBoardEntry(int position, string playerName, int score, string userID)
    {
        m_position = position;
        m_playerName = playerName;
        m_score = score;
        m_userID = userID;
    }
}


/// <summary>
/// A settable record of a challenge id with participated and consumed flags; the id starts as an
/// empty string, not null.
/// </summary>
[Serializable]
public class ClanChestChallengeParticipation
{
    private bool m_participed;

    private bool m_consumed;

    private string m_id = string.Empty;

    public string ID
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public bool Participed
    {
        get { return m_participed; }
        set { m_participed = value; }
    }

    public bool Consumed
    {
        get { return m_consumed; }
        set { m_consumed = value; }
    }
}


public class ClanChestChallengeController : MonoBehaviour
{
    /// <summary>
    /// One inspector-configured band of clan sizes, inclusive at both ends, with the three chest
    /// goals used when a clan of that size creates a challenge.
    /// </summary>
    [Serializable]
    private class ClanChestChallengeTier
    {
        [SerializeField]
        private int m_minClanMembers;

        [SerializeField]
        private int m_maxClanMembers;

        [SerializeField]
        private int m_chestTier1;

        [SerializeField]
        private int m_chestTier2;

        [SerializeField]
        private int m_chestTier3;
        
        public int MinClanMembers { get { return m_minClanMembers; } }
        
        public int MaxClanMembers { get { return m_maxClanMembers; } }
        
        public int ChestTier1 { get { return m_chestTier1; } }
        
        public int ChestTier2 { get { return m_chestTier2; } }
        
        public int ChestTier3 { get { return m_chestTier3; } }
    }

    /// <summary>
    /// Prefab path handed to the reward generator when the chest reward is built.
    /// </summary>
    private const string CHEST_PATH = "MerchantChest/Merchant_SpecialOffer_Chest_Prefab";

    private const string PURCHASE_THANKS_MESSAGE = "PURCHASE_THANKS_MESSAGE";

    private const string MESSAGE_TITLE_KEY = "CLAN_CHEST_MESSAGE_TITLE";

    private const string MESSAGE_BODY_KEY = "CLAN_CHEST_MESSAGE_BODY";

    /// <summary>
    /// Member-count bands scanned by SetCurrentTiersFromLocal; with an empty array the current
    /// goals keep their previous values.
    /// </summary>
    [SerializeField]
    private ClanChestChallengeTier[] m_clanChestChallengeTiers = new ClanChestChallengeTier[0];

    /// <summary>
    /// Reward definitions picked by GetClanChestReward from the tier the clan's total score
    /// reaches.
    /// </summary>
    [SerializeField]
    private ChestReward.ChestRewardInfo m_chestTier1Reward = new ChestReward.ChestRewardInfo();

    [SerializeField]
    private ChestReward.ChestRewardInfo m_chestTier2Reward = new ChestReward.ChestRewardInfo();

    [SerializeField]
    private ChestReward.ChestRewardInfo m_chestTier3Reward = new ChestReward.ChestRewardInfo();

    /// <summary>
    /// Current goals shown by the UI: taken from the local bands before a challenge exists, and
    /// overwritten from the server challenge once one is fetched.
    /// </summary>
    [SerializeField]
    private int m_currentChestTier1;

    [SerializeField]
    private int m_currentChestTier2;

    [SerializeField]
    private int m_currentChestTier3;

    /// <summary>
    /// The challenge last fetched from the server; set to null when it is consumed or when the
    /// player did not take part, and most readers check for null first.
    /// </summary>
    [SerializeField]
    private ClanChestChallenge m_currentClanChestChallenge;

    /// <summary>
    /// Starting state before Initialize runs; it is also the state set whenever a server fetch
    /// fails.
    /// </summary>
    private ClanChestChallengeState m_state = ClanChestChallengeState.ClanWithInsufficientMembers;

    /// <summary>
    /// When not empty, replaces the next-Sunday end date in CreateClanChestChallenge with this
    /// parsed date, and makes forceEndTime usable.
    /// </summary>
    [SerializeField]
    private string m_debug_EndTime = string.Empty;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so the most recent Awake wins and callers must check
    /// Instance for null.
    /// </summary>
    private static ClanChestChallengeController instance;

    /// <summary>
    /// Raised by SetState only when the state changes, and by RefreshClanChestInfo after every
    /// successful refetch.
    /// </summary>
    public event Action onRefresChallenge;

    public bool Initialized { get; private set; }
    
    public int ChestTier1 { get { return m_currentChestTier1; } }
    
    public int ChestTier2 { get { return m_currentChestTier2; } }
    
    public int ChestTier3 { get { return m_currentChestTier3; } }

    public ClanChestChallengeState State { get { return m_state; } }

    public static ClanChestChallengeController Instance { get { return instance; } }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Chooses one of five paths: no clan sets NoClan; a clan without a challenge id gets goals
    /// from its member count and asks the server to create one; otherwise the clan's challenge or
    /// an older saved one is fetched and its state is worked out in the fetch callback.
    /// </summary>
    public void Initialize()
    {
        if (Clan.HasClan)
        {
            // The clan already has a running challenge id; what happens next depends on the
            // challenge saved in the local game data.
            if (!string.IsNullOrEmpty(Clan.Current.m_clanChestChallengeId))
            {
                if (GameFSM.gameData.m_currentClanChestChallenge != null)
                {
                    // If the ClanChest challege IDs are the same we have to check if the challenge has been finished on the server.
                    if (GameFSM.gameData.m_currentClanChestChallenge.ID == Clan.Current.m_clanChestChallengeId)
                    {
                        FENLAREXOnlineManager.Instance.GetClanChestChallengeData(Clan.Current.m_clanChestChallengeId,
                            (success, challenge) =>
                            {
                                if (!success)
                                {
                                    SetState(ClanChestChallengeState.ClanWithInsufficientMembers);
                                    return;
                                }

                                m_currentClanChestChallenge = challenge;
                                SetCurrentTiersFromServer(m_currentClanChestChallenge.Tier1Goal, m_currentClanChestChallenge.Tier2Goal,
                                    m_currentClanChestChallenge.Tier3Goal);
                                CheckIfEndByDate(Clan.Current.m_clanChestChallengeId);
                            });
                    }
                    else
                    {
                        // The saved challenge is an older one the player has not consumed yet; it
                        // is fetched to judge its final score, so it ends as WaitingForConsume if
                        // any goal was reached and NoRewardEarned otherwise.
                        FENLAREXOnlineManager.Instance.GetClanChestChallengeData(
                            GameFSM.gameData.m_currentClanChestChallenge.ID, (success, challenge) =>
                            {
                                if (!success)
                                {
                                    SetState(ClanChestChallengeState.ClanWithInsufficientMembers);
                                    return;
                                }

                                m_currentClanChestChallenge = challenge;

                                if (GetTierOfRewardFromScoreFromLocal(GetChallengeScore(), challenge) !=
                                    ClanChestChallengeRewardTier.NoReward)
                                    SetState(ClanChestChallengeState.WaitingForConsume);
                                else
                                    SetState(ClanChestChallengeState.NoRewardEarned);
                                
                                SetCurrentTiersFromServer(m_currentClanChestChallenge.Tier1Goal, m_currentClanChestChallenge.Tier2Goal,
                                    m_currentClanChestChallenge.Tier3Goal);
                                Initialized = true;
                            });
                    }
                }
                else
                {
                    // Nothing saved locally: the clan's challenge is adopted only if the current
                    // member's id is in its participant list, and its id is saved so later runs
                    // take the same-id path.
                    FENLAREXOnlineManager.Instance.GetClanChestChallengeData(Clan.Current.m_clanChestChallengeId, (success, challenge) =>
                    {
                        if (!success)
                        {
                            SetState(ClanChestChallengeState.ClanWithInsufficientMembers);
                            return;
                        }

                        if (challenge != null && Clan.CurrentMember != null && challenge.Participants.Contains(Clan.CurrentMember.id))
                        {
                            m_currentClanChestChallenge = challenge;
                            SetCurrentTiersFromServer(m_currentClanChestChallenge.Tier1Goal, m_currentClanChestChallenge.Tier2Goal,
                                m_currentClanChestChallenge.Tier3Goal);
                            GameFSM.gameData.SetCurrentChallengeId(Clan.Current.m_clanChestChallengeId);
                            SaveGameManager.Instance.SaveGame();
                            CheckIfEndByDate(Clan.Current.m_clanChestChallengeId);
                        }
                        else
                        {
                            SetState(ClanChestChallengeState.NoParticipedInThisClanChest);
                            m_currentClanChestChallenge = null;
                        }

                        Initialized = true;
                    });
                }
            }
            else
            {
                // No challenge id on the clan yet; the request below is answered through
                // CreateClanChestChallenge's callback, which on success calls Initialize again
                // through RefreshChallenge.
                var members = Clan.Current.members;
                int membersSum = members.Count;
                SetCurrentTiersFromLocal(membersSum);
                CreateClanChestChallenge((uint)m_currentChestTier1, (uint)m_currentChestTier2,
                    (uint)m_currentChestTier3);
            }

            // Reached synchronously on every clan path, so Initialized is already true while the
            // server fetches above are still pending.
            Initialized = true;
        }
        else
        {
            SetState(ClanChestChallengeState.NoClan);
        }
    }

    /// <summary>
    /// Sums every leaderboard score of the current challenge, for example 120 + 80 + 50 = 250;
    /// returns 0 when there is no challenge or the leaderboard is empty.
    /// </summary>
    public int GetChallengeScore()
    {
        int challengeTotalScore = 0;
        if (m_currentClanChestChallenge != null)
            for (int i = 0; i < m_currentClanChestChallenge.LeaderBoard.Length; ++i)
            {
                var clanChestChallengeLeaderBoardEntry = m_currentClanChestChallenge.LeaderBoard[i];
                challengeTotalScore += clanChestChallengeLeaderBoardEntry.Score;
            }

        return challengeTotalScore;
    }
    
    /// <summary>
    /// Returns the score of the first leaderboard row whose UserID matches, or 0 if none does; it
    /// reads the current challenge without a null check, so callers must ensure one is loaded.
    /// </summary>
    private int GetUserScore(string userID)
    {
        int userScore = 0;
        for (int i = 0; i < m_currentClanChestChallenge.LeaderBoard.Length; ++i)
        {
            var clanChestChallengeLeaderBoardEntry = m_currentClanChestChallenge.LeaderBoard[i];
            if (clanChestChallengeLeaderBoardEntry.UserID == userID)
            {
                userScore = clanChestChallengeLeaderBoardEntry.Score;
                break;
            }
        }

        return userScore;
    }

    /// <summary>
    /// Picks the chest reward from the tier reached by the clan's total score and builds a gift
    /// registry for it; returns null when there is no challenge or no goal was reached.
    /// </summary>
    public RewardsRegistry GetClanChestReward()
    {
        if (m_currentClanChestChallenge == null)
            return null;

        int currentScore = GetChallengeScore();
        ChestReward.ChestRewardInfo chestRewardInfo = null;
        switch (GetTierOfRewardFromScoreFromLocal(currentScore, m_currentClanChestChallenge))
        {
            case ClanChestChallengeRewardTier.Tier1:
                chestRewardInfo = m_chestTier1Reward;
                break;
            case ClanChestChallengeRewardTier.Tier2:
                chestRewardInfo = m_chestTier2Reward;
                break;
            case ClanChestChallengeRewardTier.Tier3:
                chestRewardInfo = m_chestTier3Reward;
                break;
            case ClanChestChallengeRewardTier.None:
            case ClanChestChallengeRewardTier.NoReward:
                return null;
            default:
                // Only reachable if the tier method returns a value not listed above.
                throw new ArgumentOutOfRangeException();
        }

        RewardsRegistry registry = new RewardsRegistry();

        // The reward is generated at the player's tweaked fighter metalevel and stored in the
        // pending rewards before it is returned, so the caller only has to display it.
        int baseLevel = GameFSM.gameData.GetFightersTweakedMetalevel();
        registry = ShopOffersManager.Instance.m_rewardGenerator.GenerateReward(chestRewardInfo, baseLevel, CHEST_PATH, false, true);
        registry.isAGift = true;
        registry.msg = RebornLocalization.Get(PURCHASE_THANKS_MESSAGE);
        registry.StoreInPendingRewards();

        return registry;
    }

    /// <summary>
    /// Posts the player's score only once Initialize has run for a clan; on success the challenge
    /// is marked as played locally and the clan and challenge are reloaded.
    /// </summary>
    public void PostClanChestScore(uint score)
    {
        if (Clan.HasClan && Initialized)
            FENLAREXOnlineManager.Instance.PostClanChestLeaderBoard(Clan.Current.m_clanChestChallengeId, score,
                (success) =>
                {
                    if (!success)
                        return;
                    GameFSM.gameData.MarkCurrentChallengeAsPlayed();
                    RefreshChallenge();
                });
    }


    //Challenge Changed.
    public void ChallengeChanged(ChallengeChangedMessage message)
    {
        // A change notice with errors is dropped; otherwise only the leaderboard and goals are
        // refreshed, without redoing the full Initialize.
        if (message.HasErrors)
            return;

        RefreshClanChestInfo();
    }

    /// <summary>
    /// An expired challenge needs the full Initialize so the old challenge can be judged and a new
    /// one created.
    /// </summary>
    public void ChallengeExpires(ChallengeExpiredMessage message)
    {
        Initialize();
    }

    public void MessageReceived(ScriptMessage message)
    {
        if (message.HasErrors)
            return;

        // Only TASK_COMPLETE messages naming the challenge currently held trigger a reinitialize;
        // other codes, empty ids and other challenges are ignored.
        if (message.ExtCode == "TASK_COMPLETE")
        {
            var challengeId = message.Data.GetString("challengeId");
            if (!string.IsNullOrEmpty(challengeId))
                if (m_currentClanChestChallenge != null && m_currentClanChestChallenge.ID == challengeId)
                    Initialize();
        }
    }

    /// <summary>
    /// The callback ignores the server result: it consumes locally when asked and then reloads the
    /// clan either way.
    /// </summary>
    public void FinishClanChest(bool consumeLocal)
    {
        FENLAREXOnlineManager.Instance.FinishClanChestChallenge(Clan.Current.m_clanChestChallengeId, (success) =>
        {
            if (consumeLocal)
                ConsumeClanChestChallenge();
            RefreshChallenge();
        });
    }

    /// <summary>
    /// The end message and analytics both read the current challenge, so they run before it is
    /// cleared; afterwards the saved game data is consumed and saved so the old challenge is not
    /// judged again on the next Initialize.
    /// </summary>
    public void ConsumeClanChestChallenge(bool sendMessage = true, bool sendAnalytics = true)
    {
        if (m_currentClanChestChallenge == null)
            return;

        // Sends the leaderboard message to the player's log.
        if (sendMessage)
            CreateEndMessage();    

        if (sendAnalytics)
        {
            string userID = GameFSM.userSaveGame.GetUserInfo().GetUserId(false);
            int userScore = GetUserScore(userID);
            int totalScore = GetChallengeScore();
            string resultChallenge = GetTierOfRewardFromScoreFromLocal(totalScore, m_currentClanChestChallenge).ToString();
            string squadID = Clan.Current.teamId;
            string challengeID = m_currentClanChestChallenge.ID;
            EventTracker.Instance.ClanChestChallengeEnd(userScore,totalScore,resultChallenge,squadID,challengeID);
        }

        m_currentClanChestChallenge = null;
        GameFSM.gameData.ConsumeCurrentClanChestChallenge();
        SaveGameManager.Instance.SaveGame();
    }
    
    /// <summary>
    /// Reloads the clan first, so Initialize sees the clan's current challenge id; a failed clan
    /// load leaves everything as it is.
    /// </summary>
    private void RefreshChallenge()
    {
        Clan.GetMyClan(success =>
        {
            if (!success)
                return;

            Initialize();
        }, true);
    }

    /// <summary>
    /// Checks every band and does not stop at the first match, so when bands overlap the last
    /// matching one wins. With bands 1-5 and 6-10, a clan of 7 members takes the second band's
    /// goals; a size outside every band keeps the old goals.
    /// </summary>
    private void SetCurrentTiersFromLocal(int clanMembers)
    {
        for (int i = 0; i < m_clanChestChallengeTiers.Length; ++i)
        {
            if (clanMembers >= m_clanChestChallengeTiers[i].MinClanMembers &&
                clanMembers <= m_clanChestChallengeTiers[i].MaxClanMembers)
            {
                m_currentChestTier1 = m_clanChestChallengeTiers[i].ChestTier1;
                m_currentChestTier2 = m_clanChestChallengeTiers[i].ChestTier2;
                m_currentChestTier3 = m_clanChestChallengeTiers[i].ChestTier3;
            }
        }
    }

    private void SetCurrentTiersFromServer(int tier1, int tier2, int tier3)
    {
        m_currentChestTier1 = tier1;
        m_currentChestTier2 = tier2;
        m_currentChestTier3 = tier3;
    }

    /// <summary>
    /// Builds the localized heading followed by one line per entry in array order, such as "1.-
    /// Name 120"; the position comes from the entry itself, not from its index.
    /// </summary>
    private static string GetFormattedLeaderBoard(ClanChestChallengeLeaderBoardEntry[] leaderBoard)
    {
        string message = string.Format("{0} : \n", RebornLocalization.Get(MESSAGE_BODY_KEY));
        return leaderBoard.Aggregate(message,
            (current, t) => current + string.Format("{0}.- {1} {2}\n", t.Position, t.PlayerName, t.Score));
    }

    /// <summary>
    /// Asks the server whether the challenge has ended: RUNNING gives InProgress, HAS_FINISHED and
    /// OUT_OF_DATE give WaitingForConsume, and NONE or a failed call leaves the state as it was.
    /// </summary>
    private void CheckIfEndByDate(string challengeID)
    {
        FENLAREXOnlineManager.Instance.IsChallengeClanChestFinished(challengeID, (success, state) =>
        {
            if (!success)
                return;

            switch (state)
            {
                case ClanChestCloudState.NONE:
                    break;
                case ClanChestCloudState.RUNNING:
                    SetState(ClanChestChallengeState.InProgress);
                    break;
                case ClanChestCloudState.HAS_FINISHED:
                case ClanChestCloudState.OUT_OF_DATE:
                    SetState(ClanChestChallengeState.WaitingForConsume);
                    break;
            }
        });
    }
    
    /// <summary>
    /// Listeners are notified only on an actual change, so setting the same state twice raises the
    /// event once.
    /// </summary>
    private void SetState(ClanChestChallengeState clanChestChallengeState)
    {
        bool hasChanged = m_state != clanChestChallengeState;
        m_state = clanChestChallengeState;

        if (hasChanged)
            onRefresChallenge.InvokeSafe();
    }

    /// <summary>
    /// Builds an informational message holding the formatted leaderboard, registers it with the
    /// online messages controller and logs it in the game data.
    /// </summary>
    private void CreateEndMessage()
    {
        if (m_currentClanChestChallenge == null)
            return;

        OnlineMessage onlineMessage = new OnlineMessage();
        onlineMessage.id = m_currentClanChestChallenge.ID;
        onlineMessage.messageType = OnlineMessageType.TYPE_INFO;
        onlineMessage.titleKey = MESSAGE_TITLE_KEY;
        onlineMessage.descriptionKey =
            GetFormattedLeaderBoard(m_currentClanChestChallenge.LeaderBoard);
        OnlineMessagesController.Instance.AddNewClanChestChallengeLeaderBoardMessage(onlineMessage);

        onlineMessage.source = Clan.Current.teamName;
        onlineMessage.deliveryDate = DateTime.Now;
        // Expires 15 days after the current server time, while the delivery date uses the local
        // clock.
        onlineMessage.dateOfExpiry = TimeManager.Instance.GetServerTime().AddDays(15);
        onlineMessage.messageTarget = OnlineMessageTarget.TARGET_INDIVIDUAL;
        onlineMessage.body = GetFormattedLeaderBoard(m_currentClanChestChallenge.LeaderBoard);
        onlineMessage.hasToShowAutomatically = true;
        onlineMessage.m_needToBeMarkAsReadOnServer = false;

        GameFSM.gameData.RegisterSingleOnlineMessageInLog(onlineMessage);
    }

    /// <summary>
    /// Requests a new challenge with the given goals; forceCreate is passed to the online manager,
    /// and the callback sets ClanWithInsufficientMembers or reloads on success.
    /// </summary>
    public void CreateClanChestChallenge(uint tier1, uint tier2, uint tier3, string forceEndTime = "",
        bool forceCreate = false)
    {
        DateTime endDate = DateTime.MinValue;
        // The normal end date is GetNextDayOfWeek called with Sunday and the server time;
        // forceEndTime only takes effect when m_debug_EndTime is set, and both strings go through
        // DateTime.Parse and are converted to UTC.
        if (string.IsNullOrEmpty(m_debug_EndTime))
            endDate = VALVAVEL_Extensions.GetNextDayOfWeek(DayOfWeek.Sunday, TimeManager.Instance.GetServerTime());
        else
        {
            if (string.IsNullOrEmpty(forceEndTime))
            {
                DateTime newEndTime = DateTime.Parse(m_debug_EndTime);
                endDate = newEndTime.ToUniversalTime();
            }
            else
            {
                endDate = DateTime.Parse(forceEndTime).ToUniversalTime();
            }
        }

        FENLAREXOnlineManager.Instance.CreateClanChestChallenge(tier1, tier2, tier3, endDate, (success, challengeID, context) =>
        {
            // A failure is ignored only when a saved challenge exists. Otherwise it falls through
            // to the context check; only a success refreshes.
            if (!success && GameFSM.gameData.m_currentClanChestChallenge != null)
                return;

            // The server reports too few clan members through this context value; it takes
            // priority over a success flag.
            if (!string.IsNullOrEmpty(context) && context == "INSUFFICIENT_MEMBERS")
            {
                SetState(ClanChestChallengeState.ClanWithInsufficientMembers);
                return;
            }

            if (success)
                RefreshChallenge();
        }, forceCreate);
    }

    /// <summary>
    /// Refetches the held challenge to update its leaderboard and goals without changing the state
    /// on success, then always notifies listeners; it does nothing when no challenge is held.
    /// </summary>
    private void RefreshClanChestInfo()
    {
        if (m_currentClanChestChallenge == null)
            return;

        FENLAREXOnlineManager.Instance.GetClanChestChallengeData(m_currentClanChestChallenge.ID, (success, challenge) =>
        {
            if (!success)
            {
                SetState(ClanChestChallengeState.ClanWithInsufficientMembers);
                return;
            }

            m_currentClanChestChallenge = challenge;
            SetCurrentTiersFromServer(m_currentClanChestChallenge.Tier1Goal, m_currentClanChestChallenge.Tier2Goal,
                m_currentClanChestChallenge.Tier3Goal);

            onRefresChallenge.InvokeSafe();
        });
    }

    /// <summary>
    /// Maps a score to a tier with goals treated as lower bounds: with goals 100/200/300, 250 gives
    /// Tier2, 300 or more gives Tier3, and 50 gives NoReward; None is never returned here.
    /// </summary>
    private ClanChestChallengeRewardTier GetTierOfRewardFromScoreFromLocal(int score,
        ClanChestChallenge challenge)
    {
        int tier1Goal = challenge.Tier1Goal;
        int tier2Goal = challenge.Tier2Goal;
        int tier3Goal = challenge.Tier3Goal;
        ClanChestChallengeRewardTier tier = ClanChestChallengeRewardTier.None;
        if (score >= tier1Goal && score < tier2Goal)
            tier = ClanChestChallengeRewardTier.Tier1;
        else if (score >= tier2Goal && score < tier3Goal)
            tier = ClanChestChallengeRewardTier.Tier2;
        else if (score >= tier3Goal)
            tier = ClanChestChallengeRewardTier.Tier3;
        else
        {
            tier = ClanChestChallengeRewardTier.NoReward;
        }

        return tier;
    }

    /// <summary>
    /// Applies the same score-to-tier rule with goals fetched for the challenge saved in game data,
    /// passing the tier to the callback; a failed fetch never calls the callback.
    /// </summary>
    private void GetTierOfRewardFromScoreFromServer(int score, Action<ClanChestChallengeRewardTier> callback)
    {
        int tier1Goal = 0;
        int tier2Goal = 0;
        int tier3Goal = 0;
        ClanChestChallengeRewardTier tier = ClanChestChallengeRewardTier.None;

        FENLAREXOnlineManager.Instance.GetClanChestChallengeData(GameFSM.gameData.m_currentClanChestChallenge.ID,
            (success, challenge) =>
            {
                if (!success)
                    return;

                tier1Goal = challenge.Tier1Goal;
                tier2Goal = challenge.Tier2Goal;
                tier3Goal = challenge.Tier3Goal;

                if (score >= tier1Goal && score < tier2Goal)
                    tier = ClanChestChallengeRewardTier.Tier1;
                else if (score >= tier2Goal && score < tier3Goal)
                    tier = ClanChestChallengeRewardTier.Tier2;
                else if (score >= tier3Goal)
                    tier = ClanChestChallengeRewardTier.Tier3;
                else
                {
                    tier = ClanChestChallengeRewardTier.NoReward;
                }

                callback.Invoke(tier);
            });
    }
}
