using System;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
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
	/// Logs in with the device id and keeps the player's id in the account data. The server's script
	/// data carries the player's live flags.
	/// </summary>
	public void Login(Action<bool> callback)
	{
		DeviceAuthenticationRequest request = new DeviceAuthenticationRequest();
		request.SetDeviceId(SystemInfo.deviceUniqueIdentifier);
		request.Send(response =>
		{
			if (!response.HasErrors)
			{
				GameFSM.userSaveGame.GetUserInfo().userId = response.UserId;
				if (response.ScriptData != null)
					GameFSM.liveData = JsonUtility.FromJson<LiveData>(response.ScriptData.JSON);
			}
			if (callback != null) { callback(!response.HasErrors); }
		});
	}

	/// <summary>
	/// Reads one entry of a server data collection into the game's type; the entry is null when the
	/// request fails or the collection has no such entry.
	/// </summary>
	public void GetCollectionEntry<T>(string collection, string id, Action<LogEventResponse, T> callback) where T : class
	{
		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("GET_COLLECTION_ENTRY");
		request.SetEventAttribute("collection", collection);
		request.SetEventAttribute("id", id);
		request.Send(response =>
		{
			T entry = null;
			if (!response.HasErrors && response.ScriptData != null)
			{
				GSData data = response.ScriptData.GetGSData("entry");
				if (data != null)
					entry = JsonUtility.FromJson<T>(data.JSON);
			}
			if (callback != null) { callback(response, entry); }
		});
	}
}
