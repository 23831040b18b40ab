using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroll that lists what a reward holds, a row per content (a copy of the row template): its hard
/// coins, then its items in order. The items listed are added to the caller's list.
/// </summary>
public class GameOfferWindowContentWithScroll : MonoBehaviour
{
    private const string HARD_COINS_KEY = "HARD_COIN";

    [SerializeField] private Text m_rowTemplate;

    private List<Text> m_rows = new List<Text>();

    public void Initialize(ChestReward.ChestRewardInfo _reward, List<ChestReward.ItemOrLootTable> _orderedList)
    {
        if (_reward.hardCoinsContent > 0)
        {
            AddRow(RebornLocalization.Get(HARD_COINS_KEY), _reward.hardCoinsContent);
        }
        foreach (ChestReward.ItemOrLootTable item in _reward.guaranteeStatues)
        {
            _orderedList.Add(item);
            AddRow(item.itemOrPath, item.quantityOrRolls);
        }
    }

    public void Close()
    {
        foreach (Text row in m_rows)
        {
            Destroy(row.gameObject);
        }
        m_rows.Clear();
    }

    private void AddRow(string _name, int _quantity)
    {
        Text row = Instantiate(m_rowTemplate, m_rowTemplate.transform.parent);
        row.gameObject.SetActive(true);
        row.text = _name + " x" + _quantity;
        m_rows.Add(row);
    }
}
