using Reborn.TaskManaging;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attached to the Free Chest To Be A VIP on the store.
/// </summary>
public class MerchantFreeChestVIPController : MonoBehaviour
{
	/// <summary>
	/// 24 hours; used in release builds, while debug builds and the developer menu use the
	/// one-minute value below so the cycle can be tested quickly.
	/// </summary>
	private const float SECONDS_TO_OPEN_CHEST_LIVE = (60.0f * 60.0f * 24.0f);
	private const float SECONDS_TO_OPEN_CHEST_DEV = 60.0f;
	private const string OPEN_CHEST_TIME_ERROR_KEY = "VIP_CHEST_TIME_OPEN_ERROR";

	private enum States
	{
		NONE,
		UNLOCKED,
		LOCKED
	}

	[SerializeField]
	private string m_chestPath;

	[SerializeField]
	private Transform m_chestAnchor;

	[SerializeField]
	private ChestRewardSO m_chestRewardSO;

	[SerializeField]
	private ChestRewardGenerator m_rewardGenerator;

	[SerializeField]
	private EasyFontTextMesh m_timeLeftLabel;

	[SerializeField]
	private BravoShopItem m_subscriptionShopItem;

	[SerializeField]
	private GameObject[] m_activeObjectsWhenChestIsUnlocked;

	private ChestController m_chest;

	private States m_currentState;
	private float timeCounter = 0f;

	private void Awake()
	{
		// Load the chest's prefab to be able to instantiate it.
		ChestController chestPrefab = Resources.Load<ChestController>(m_chestPath);

		// If the prefab fails to load, m_chest stays null and OnEnable/OnDisable will throw when
		// they subscribe, so m_chestPath must name a ChestController under a Resources folder.
		if (chestPrefab != null)
		{
			// Instantiate the chest and asign it to this controller.
			m_chest = Instantiate<ChestController>(chestPrefab);

			// Move the chest to the corresponding position.
			m_chest.transform.SetParent(m_chestAnchor, false);
			m_chest.transform.localPosition = Vector3.zero;
			m_chest.transform.localRotation = Quaternion.identity;

			ChoosePropperState();
		}
	}

	private void OnEnable()
	{
		// Awake runs before OnEnable, so m_chest is already instantiated here when the prefab
		// loaded.
		m_chest.OnChestCkicled += ChestClicked;
		m_chest.OnChestOpened += ChestOpened;
	}

	private void OnDisable()
	{
		m_chest.OnChestCkicled -= ChestClicked;
		m_chest.OnChestOpened -= ChestOpened;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(m_chestAnchor.transform.position, 0.5f);
	}

	private void Update()
	{
		if (GameFSM.gameData == null)
		{
			return;
		}

		if (m_chest != null)
		{
			// Non-VIP players still see the chest but muted; it is refreshed every frame so a VIP
			// purchase takes effect without reloading.
			m_chest.SetChestOnMute(!GameFSM.gameData.GetImVIP());
		}

		// Only the locked state polls the server time, throttled to once per second of accumulated
		// frame time.
		if (m_currentState == States.LOCKED)
		{
			timeCounter += Time.deltaTime;
			if (timeCounter >= 1.0f)
			{
				timeCounter = 0.0f;

				if (TimeManager.Instance != null)
				{
					DateTime currentTime = TimeManager.Instance.GetServerTime();

					// Retrieve the time that is left until the next free chest.
					float timeLeft = 0;
					bool unlockChest = GameFSM.gameData.TimeLeftToFreeVIPChest(currentTime, out timeLeft);

					// Update the time left label.
					UpdateTimeLeft(timeLeft);

					// Unlock the chest if the time is up.
					if (unlockChest)
					{
						UnlockChest();
					}
				}
			}
		}
	}

	private void ChoosePropperState()
	{
		// Spectators only hide the label and never get a state, so m_currentState stays NONE and
		// clicks are ignored further down.
		if (GameFSM.Instance.isSpectator)
		{
			m_timeLeftLabel.gameObject.SetActive(false);
			return;
		}

		// Retrieve the time to open the chest.
		DateTime currentTime = TimeManager.Instance.GetServerTime();

		// Retrieve the time that is left until the next free chest.
		float timeLeft = 0;
		bool unlockChest = GameFSM.gameData.TimeLeftToFreeVIPChest(currentTime, out timeLeft);

		if (unlockChest)
		{
			UnlockChest();
		}
		else
		{
			LockCheckUntilTimeEnds(timeLeft);
		}
	}

	/// <summary>
	/// Order matters: the animator is re-enabled before ResetChest so the closed pose is applied by
	/// an active animator.
	/// </summary>
	private void UnlockChest()
	{
		m_currentState = States.UNLOCKED;
		m_timeLeftLabel.gameObject.SetActive(false);

		// Reactivate the chest animator.
		m_chest.Animator.enabled = true;

		// Make sure the chest is shut.
		m_chest.ResetChest();

		// Activate objects.
		for (int i = 0; i < m_activeObjectsWhenChestIsUnlocked.Length; i ++)
		{
			m_activeObjectsWhenChestIsUnlocked[i].SetActive(true);
		}
	}

	private void LockCheckUntilTimeEnds(float timeLeft)
	{
		m_currentState = States.LOCKED;

		m_chest.ResetChest();
		// The animator is disabled after the reset so the locked chest stays frozen shut.
		m_chest.Animator.enabled = false;
		m_timeLeftLabel.gameObject.SetActive(true);

		UpdateTimeLeft(timeLeft);

		// Deactivate objects.
		for (int i = 0; i < m_activeObjectsWhenChestIsUnlocked.Length; i++)
		{
			m_activeObjectsWhenChestIsUnlocked[i].SetActive(false);
		}
	}

	private void UpdateTimeLeft(float timeLeft)
	{
		if (GameFSM.Instance.isSpectator)
		{
			return;
		}

		// Format the time.
		m_timeLeftLabel.Text = Task<TaskTypes>.GetFormatedDate(timeLeft);
	}

	private RewardsRegistry GenerateRewardAndCollectChest()
	{
		// Retrieve the chest reward and collect it.
		ChestReward.ChestRewardInfo chestReward = m_chestRewardSO.GetChestReward();

		int fightersAverageMetalevel = GameFSM.gameData.GetFightersAverageMetalevel();
		RewardsRegistry rewards = m_rewardGenerator.GenerateReward(chestReward, fightersAverageMetalevel, m_chestPath, true, true);


		// Update the time for the next chest to come and save progress.
		DateTime currentTime = TimeManager.Instance.GetServerTime();

		// Debug builds and the developer menu shorten the wait to one minute; e.g. opening at
		// 10:00:00 unlocks at 10:01:00 instead of the next day.
		bool isDebug = Debug.isDebugBuild || DeveloperMenu.DeveloperMenuEnabled;
		// The unlock time is stored as an absolute server time, so the countdown survives restarts
		// and does not depend on the device clock.
		float timeToOpen = isDebug
						   ? SECONDS_TO_OPEN_CHEST_DEV
						   : SECONDS_TO_OPEN_CHEST_LIVE;

		// Calculate when the chest will be unlocked.
		DateTime chestTimeToUnlock = currentTime.AddSeconds(timeToOpen);

		// Save the progress.
		GameFSM.gameData.SetTimeLeftToFreeVIPChest(chestTimeToUnlock);

		return rewards;
	}

	private void ChestClicked(ChestController _chest)
	{
		if (Tutorial.Instance.IsSomeTutorialActive())
		{
			return;
		}

		if (GameFSM.Instance.isSpectator)
		{
			return;
		}

		// A NONE state (spectator or unloaded) falls to the else branch, but the spectator check
		// above already returned.
		bool showLockedMessage = m_currentState == States.LOCKED;

		if (showLockedMessage)
		{
			// Show error text.
			string timeToOpenErrorText = RebornLocalization.Get(OPEN_CHEST_TIME_ERROR_KEY);
			ErrorMessageManager.Instance.ShowError(timeToOpenErrorText);
		}
		else
		{
			DateTime currentTime = TimeManager.Instance.GetServerTime();

			// Retrieve the time that is left until the next free chest.
			float timeLeft = 0;
			// Re-checked against server time on click, since the UNLOCKED state may be stale if
			// the saved unlock time moved.
			bool unlockChest = GameFSM.gameData.TimeLeftToFreeVIPChest(currentTime, out timeLeft);

			if (!unlockChest)
			{
				return;
			}

			// Non-VIPs reaching an unlocked chest get the VIP offer instead of a reward.
			if (GameFSM.gameData.GetImVIP())
			{
				// Make sure the chest is really opening.
				_chest.Open();
			}
			else
			{
				EventTracker.Instance.UIInteraction("Become VIP clicked", "Daily Chest", "3DButton");

				// Show a advertisment window offering becoming VIP.
				CityHud.Instance.freeChestForVIPAdvertWindow.Open(AdvertWindowClosed);
			}
		}
	}

	private void AdvertWindowClosed(bool _yesButtonPressed)
	{
		if (_yesButtonPressed)
		{
			ShopManager.Instance.OpenShopWindows(ShopOpenModes.VIP, "Free Merchant Chest VIP");
		}
	}

	private void ChestOpened(ChestController _chestController)
	{
		EventTracker.Instance.VIPChestOpened();
		StartCoroutine(DelayedChestOpened());
	}

	private IEnumerator DelayedChestOpened()
	{
		// Wait for the chest to end the opening animation.
		float waitTime = 0.8f;

		yield return new WaitForSeconds(waitTime);

		// Rewards are generated and the next unlock time saved only after the opening animation
		// wait; leaving the screen during these 0.8 s stops the coroutine with no reward.
		RewardsRegistry rewards = GenerateRewardAndCollectChest();

		CityHud.Instance.OpenMerchantsRewardsWindow(rewards, m_chestPath);

		// Reset chest at the end.
		CityHud.Instance.merchantRewardsWindow.OnClose += MerchantRewardsWindowClosed;
	}

	private void MerchantRewardsWindowClosed()
	{
		CityHud.Instance.merchantRewardsWindow.OnClose -= MerchantRewardsWindowClosed;

		// Re-evaluating state after the save re-locks the chest with a fresh countdown.
		ChoosePropperState();
	}
}
