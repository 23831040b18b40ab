using UnityEngine;

/// <summary>
/// The window that shows rewards waiting to be collected.
/// </summary>
public class PendingRewardsWindow : MonoBehaviour
{
	public RewardsRegistry rewardsRegistry;

	public virtual void Open(RewardsRegistry _rewardsRegistry)
	{
		rewardsRegistry = _rewardsRegistry;
		gameObject.SetActive(true);
	}
}
