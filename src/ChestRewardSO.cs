using UnityEngine;

/// <summary>
/// A chest's contents as a data asset.
/// </summary>
public class ChestRewardSO : ScriptableObject
{
	[SerializeField]
	private ChestReward.ChestRewardInfo m_chestReward = new ChestReward.ChestRewardInfo();

	public ChestReward.ChestRewardInfo GetChestReward()
	{
		return m_chestReward;
	}
}
