using System;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using UnityEngine;

/// <summary>
/// The online manager's main part: the singleton, login, the clan-war callbacks and the server
/// message listeners. The requests are in GameSparksManager.cs.
/// </summary>
public partial class FENLAREXOnlineManager : MonoBehaviour
{
	private static FENLAREXOnlineManager instance;

	private Action<int, int, float, float> arenaStateChangeCallback;
	private Action clanWarConfigChangeCallback;
	private Action<ClanWarDetails.WarOrder> clanWarOrderCallback;

	public static FENLAREXOnlineManager Instance { get { return instance; } }

	/// <summary>
	/// The logged-in player's id; null until the login succeeds.
	/// </summary>
	public string PlayerId { get; private set; }

	private void Awake()
	{
		instance = this;
		ChallengeChangedMessage.Listener += OnChallengeChanged;
		ChallengeExpiredMessage.Listener += OnChallengeExpires;
		ScriptMessage.Listener += OnScriptMessasge;
		ScriptMessage_CLAN_WAR_EVENT.Listener += RecievedClanWarEvent;
	}

	private void OnDestroy()
	{
		ChallengeChangedMessage.Listener -= OnChallengeChanged;
		ChallengeExpiredMessage.Listener -= OnChallengeExpires;
		ScriptMessage.Listener -= OnScriptMessasge;
		ScriptMessage_CLAN_WAR_EVENT.Listener -= RecievedClanWarEvent;
		instance = null;
	}

	/// <summary>
	/// Logs in with the device id. The server's script data carries the player's live flags.
	/// </summary>
	public void Login(Action<bool> callback)
	{
		DeviceAuthenticationRequest request = new DeviceAuthenticationRequest();
		request.SetDeviceId(SystemInfo.deviceUniqueIdentifier);
		request.Send(response =>
		{
			if (!response.HasErrors)
			{
				PlayerId = response.UserId;
				if (response.ScriptData != null)
					GameFSM.liveData = JsonUtility.FromJson<LiveData>(response.ScriptData.JSON);
			}
			if (callback != null) { callback(!response.HasErrors); }
		});
	}
}
