/*
 * Fills one reward row: it rebuilds the reward content from the chest reward and titles the row
 * with the one-based combat number through a localized format key. The earned background and check
 * are shown only when isEarned is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayerEventRewardsByCombat : MonoBehaviour
{
    const string COMBAT_KEY = "SINGLE_PLAYER_EVENTS_COMBATS";

    [SerializeField] private Text m_title;
    [SerializeField] private GameOfferWindowContentWithScroll m_rewards;
    [SerializeField] private GameObject m_earnedCheck;
    [SerializeField] private GameObject m_earnedBg;

    public void Initialize(ChestReward.ChestRewardInfo reward, int index, bool isEarned)
    {
        List<ChestReward.ItemOrLootTable> orderedList = new List<ChestReward.ItemOrLootTable>();
        m_rewards.Close();
        m_rewards.Initialize(reward, orderedList);

        // A zero-based index of 0 is shown as combat "1".
        m_title.text = RebornLocalization.Get(COMBAT_KEY, (index + 1).ToString());
        m_earnedBg.SetActive(isEarned);
        m_earnedCheck.SetActive(isEarned);
    }
}
