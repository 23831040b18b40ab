/*
 * Shows the controller's clan chest challenge as three goal markers, a progress bar and
 * state-specific panels or buttons. Refresh reads the controller's state, total score and goals,
 * switches on the state to show one panel, then fills in the tier texts, check marks and the bar
 * fill. It reruns whenever the controller raises onRefresChallenge, and the reward buttons hand
 * off to the controller's FinishClanChest. The completion flags and goal differences are worked
 * out in Refresh and read by the helpers it calls in turn.
 */
using System;
using GameSparks.Api.Messages;
using UnityEngine;
using UnityEngine.UI;

public class ClanChestChallengeUI : MonoBehaviour
{
    [Header("Tier 1")]
    [SerializeField]
	private GameObject m_tier1Bg;
    [SerializeField]
	private GameObject m_tier1Check;
    [SerializeField]
	private RebornText m_tier1Text;

    [Header("Tier 2")]
    [SerializeField]
	private GameObject m_tier2Bg;
    [SerializeField]
	private GameObject m_tier2Check;
    [SerializeField]
	private RebornText m_tier2Text;

    [Header("Tier 3")]
    [SerializeField]
	private GameObject m_tier3Bg;
    [SerializeField]
	private GameObject m_tier3Check;
    [SerializeField]
	private RebornText m_tier3Text;

    [SerializeField]
	private Slider m_bar;
    [SerializeField]
	private RebornButton m_getRewardButton;
	[SerializeField]
	private RebornButton m_noRewardButton;

	[SerializeField]
	private GameObject m_barGameObject;
    [SerializeField]
	private GameObject m_noParticipateError;
    [SerializeField]
	private GameObject m_noClanError;
    [SerializeField]
	private GameObject m_noRewardError;
	[SerializeField]
	private GameObject m_insufficientMembers;
	[SerializeField]
	private GameObject m_barFill;

    /// <summary>
    /// Completion flags written by SetTiersStatusAndText and read afterwards by
    /// SetAppearanceWithTiers and CalculatePercentageOfBar, so that order in Refresh matters.
    /// </summary>
    private bool m_tier1Complete;
    private bool m_tier2Complete;
    private bool m_tier3Complete;

    /// <summary>
    /// Score span of each tier: the first goal itself, then the gap from each goal to the next,
    /// e.g. goals 100/200/300 give 100, 100 and 100.
    /// </summary>
    private int m_tier1Difference;
    private int m_tier2Difference;
    private int m_tier3Difference;

    private void OnEnable()
    {
        m_getRewardButton.OnClickEvent += OnGetRewardButtonClicked;
	    m_noRewardButton.OnClickEvent += NoRewardButtonOnOnClickEvent;

	    // Subscribes only if the controller already exists when this panel is enabled; a
	    // controller created later is not listened to until the next enable.
	    if(ClanChestChallengeController.Instance)
			ClanChestChallengeController.Instance.onRefresChallenge += OnClanChestChallengeChanged;
    }

    private void OnDisable()
    {
        m_getRewardButton.OnClickEvent -= OnGetRewardButtonClicked;
	    m_noRewardButton.OnClickEvent -= NoRewardButtonOnOnClickEvent;

	    if(ClanChestChallengeController.Instance)
			ClanChestChallengeController.Instance.onRefresChallenge -= OnClanChestChallengeChanged;
    }

    public void Initialize()
    {
        Refresh();
    }

    /// <summary>
    /// Resets all three tiers and then goes through them in turn: a reached tier hides its text,
    /// the next unreached tier shows "score/goal", and later tiers show only their goal. With goals
    /// 100/200/300 and a score of 150, tier 1 is hidden, tier 2 reads "150/200" and tier 3 reads
    /// "300".
    /// </summary>
    private void SetTiersStatusAndText(int totalScore, int tier1, int tier2, int tier3)
    {
        m_tier1Complete = false;
        m_tier2Complete = false;
        m_tier3Complete = false;
        m_tier1Text.gameObject.SetActive(true);
        m_tier2Text.gameObject.SetActive(true);
        m_tier3Text.gameObject.SetActive(true);

        if (totalScore >= tier1)
        {
            m_tier1Complete = true;
            m_tier1Text.gameObject.SetActive(false);
            if (totalScore >= tier2)
            {
                m_tier2Complete = true;
                m_tier2Text.gameObject.SetActive(false);
                if (totalScore >= tier3)
                {
                    m_tier3Complete = true;
                    m_tier3Text.gameObject.SetActive(false);
                }
                else
                {
                    m_tier3Text.text = string.Format("{0}/{1}", totalScore, tier3);
                }
            }
            else
            {
                m_tier2Text.text = string.Format("{0}/{1}", totalScore, tier2);
                m_tier3Text.text = string.Format("{0}", tier3);
            }
        }
        else
        {
            m_tier1Text.text = string.Format("{0}/{1}", totalScore, tier1);
            m_tier2Text.text = string.Format("{0}", tier2);
            m_tier3Text.text = string.Format("{0}", tier3);
        }
    }

    private void SetAppearanceWithTiers()
    {
        m_tier1Bg.SetActive(m_tier1Complete);
        m_tier1Check.SetActive(m_tier1Complete);

        m_tier2Bg.SetActive(m_tier2Complete);
        m_tier2Check.SetActive(m_tier2Complete);

        m_tier3Bg.SetActive(m_tier3Complete);
        m_tier3Check.SetActive(m_tier3Complete);
    }

    /// <summary>
    /// Each tier fills a third of the bar (0.33, 0.33, 0.34) and the tier in progress adds its
    /// share in proportion. With goals 100/200/300 and a score of 150: 0.33 + 0.33 * (150 - 100) /
    /// 100 = 0.495.
    /// </summary>
    private float CalculatePercentageOfBar(int score)
    {
        float percentage = 0.0f;
        if (m_tier1Complete)
        {
            percentage = 0.33f;
            if (m_tier2Complete)
            {
                percentage += 0.33f;
                if (m_tier3Complete)
                {
                    percentage += 0.34f;
                }
                else
                {
                    // Progress into tier 3 is the score minus the first two spans, which equals
                    // the score above the second goal.
                    percentage += CalculatePercentageFromTier(0.34f, m_tier3Difference, score - (m_tier2Difference + m_tier1Difference));
                }
            }
            else
            {
                percentage += CalculatePercentageFromTier(0.33f, m_tier2Difference, score - m_tier1Difference);
            }
        }
        else
        {
            percentage += CalculatePercentageFromTier(0.33f, m_tier1Difference, score);
        }
        
        return percentage;
    }

    /// <summary>
    /// Share of a tier's slice that has been earned: the score inside the tier divided by the
    /// tier's span, times the slice size.
    /// </summary>
    private static float CalculatePercentageFromTier(float totalPercentage, int total, int score)
    {
        return (score * totalPercentage) / total;
    }

    /// <summary>
    /// GetClanChestReward reads the controller's current challenge, which ConsumeClanChestChallenge
    /// clears from the finish callback, so a reward is produced only if that callback has not run
    /// yet.
    /// </summary>
    private void OnGetRewardButtonClicked(GameObject source)
    {
        ClanChestChallengeController.Instance.FinishClanChest(true);
	    var rewardRegistry = ClanChestChallengeController.Instance.GetClanChestReward();
	    if (rewardRegistry != null)
	    {
		    CityHud.Instance.OpenPendingRewardsWindow(rewardRegistry);
	    }
	    Refresh();
    }

    /// <summary>
    /// Finishes and consumes the challenge with no reward to show; the panel updates when the
    /// controller's reload changes its state.
    /// </summary>
    private void NoRewardButtonOnOnClickEvent(GameObject source)
    {
        ClanChestChallengeController.Instance.FinishClanChest(true);
    }

    /// <summary>
    /// Hides every panel and then shows the one for the current state; NoClan, NeedNewChallenge and
    /// NoParticipedInThisClanChest return early, while the other states go on to draw the tiers and
    /// the bar.
    /// </summary>
    private void Refresh()
    {
        m_noParticipateError.SetActive(false);
        m_noClanError.SetActive(false);
	    m_insufficientMembers.SetActive(false);

        DeactivateAll();

	    ClanChestChallengeState state = ClanChestChallengeController.Instance.State;
	    switch (state)
	    {
            case ClanChestChallengeState.NoClan:
		    {
                m_noClanError.SetActive(true);
                return;
            }
		    case ClanChestChallengeState.NeedNewChallenge:
            case ClanChestChallengeState.NoParticipedInThisClanChest:
		    {
                m_noParticipateError.SetActive(true);
			return;
		    }
		    case ClanChestChallengeState.InProgress:
		    {
			    m_barGameObject.SetActive(true);
			    break;
		    }
		    case ClanChestChallengeState.WaitingForConsume:
		    {
			    m_getRewardButton.gameObject.SetActive(true);
			    break;
		    }
		    case ClanChestChallengeState.NoRewardEarned:
		    {
			    m_noRewardError.SetActive(true);
			    break;
		    }
		    case ClanChestChallengeState.ClanWithInsufficientMembers:
		    {
			    m_insufficientMembers.SetActive(true);
			    break;
		    }
		}

        // The spans are recomputed from the controller's goals on every refresh, because the goals
        // switch from local to server values once the challenge is fetched.
        int currentScore = ClanChestChallengeController.Instance.GetChallengeScore();
        m_tier1Difference = ClanChestChallengeController.Instance.ChestTier1;
        m_tier2Difference = ClanChestChallengeController.Instance.ChestTier2 - m_tier1Difference;
        m_tier3Difference = ClanChestChallengeController.Instance.ChestTier3 - ClanChestChallengeController.Instance.ChestTier2;

        SetTiersStatusAndText(currentScore, ClanChestChallengeController.Instance.ChestTier1, ClanChestChallengeController.Instance.ChestTier2 ,ClanChestChallengeController.Instance.ChestTier3);
        SetAppearanceWithTiers();

        float percentage = CalculatePercentageOfBar(currentScore);
		m_bar.value = percentage;
	    // A bar value under 0.004 hides the fill image entirely.
	    if (percentage < 0.004)
	    {
		    m_barFill.SetActive(false);
	    }
	    else
	    {
		    m_barFill.SetActive(true);
	    }
    }

    private void OnClanChestChallengeChanged()
    {
        Refresh();
    }

    /// <summary>
    /// Does not hide m_insufficientMembers; Refresh hides that panel separately before calling
    /// this.
    /// </summary>
    private void DeactivateAll()
    {
        m_barGameObject.SetActive(false);
        m_noClanError.SetActive(false);
        m_getRewardButton.gameObject.SetActive(false);
        m_noRewardError.SetActive(false);
        m_noParticipateError.SetActive(false);
    }
}

/// <summary>
/// Unity stores enum fields as their numeric values, so inserting or reordering members changes
/// what saved data maps to; the first member is the controller's starting state.
/// </summary>
[Serializable]
public enum ClanChestChallengeState
{
    ClanWithInsufficientMembers,
    NoClan,
    InProgress,
    WaitingForConsume,
    NoRewardEarned,
    NeedNewChallenge,
    NoParticipedInThisClanChest
}
