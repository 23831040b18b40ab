using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

/// <summary>
/// The online manager's main part: the singleton, login, the clan-war callbacks, the server
/// message listeners and the cloud backup's uploads and downloads. The other requests are in
/// GameSparksManager.cs.
/// </summary>
public partial class FENLAREXOnlineManager : MonoBehaviour
{
	private static FENLAREXOnlineManager instance;

	private Action<int, int, float, float> arenaStateChangeCallback;
	private Action clanWarConfigChangeCallback;
	private Action<ClanWarDetails.WarOrder> clanWarOrderCallback;

	private bool available;
	private bool logged;

	public static FENLAREXOnlineManager Instance { get { return instance; } }

	/// <summary>
	/// The answer handed on when there is nothing to send.
	/// </summary>
	public LogEventResponse ResponseOK { get { return new LogEventResponse(new GSData()); } }

	public bool InternetAvailable { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

	/// <summary>
	/// Set by the server at login while it is being maintained.
	/// </summary>
	public bool PerformingMaintenance { get { return GameFSM.liveData != null && GameFSM.liveData.maintenance; } }

	/// <summary>
	/// The server has answered the login.
	/// </summary>
	public bool IsAvailable()
	{
		return available;
	}

	public bool IsLogged()
	{
		return logged;
	}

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
			available = true;
			logged = !response.HasErrors;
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

	/// <summary>
	/// Reads all the entries of a server data collection, as the server sends them; the list is null
	/// when the request fails.
	/// </summary>
	public void GetCollection(string collection, Action<LogEventResponse, List<GSData>> callback)
	{
		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("GET_COLLECTION");
		request.SetEventAttribute("collection", collection);
		request.Send(response =>
		{
			List<GSData> entries = null;
			if (!response.HasErrors && response.ScriptData != null)
				entries = response.ScriptData.GetGSDataList("entries") ?? new List<GSData>();
			if (callback != null) { callback(response, entries); }
		});
	}

	/// <summary>
	/// Uploads a save under the given name, written as the local saves are. The server reports the
	/// stored file to the UploadCompleteMessage listeners, the callback among them; a refused upload
	/// address is reported to the callback as a failed upload.
	/// </summary>
	public void UploadSaveGameByName<T>(string fileName, T saveGame, Action<UploadCompleteMessage> callback) where T : new()
	{
		byte[] bytes = SaveGame<T>.SerializedAndConvert(saveGame, GameFSM.Instance.writeMode);
		UploadCompleteMessage.Listener += callback;
		new GetUploadUrlRequest().Send(response =>
		{
			if (!response.HasErrors)
			{
				GSServer.PostFile(response.Url, fileName, bytes);
			}
			else if (callback != null)
			{
				callback(new UploadCompleteMessage(new GSRequestData().AddObject("error", response.Errors)));
			}
		});
	}

	/// <summary>
	/// Sends the player's progress (or that of playerIdTarget's account).
	/// </summary>
	public void UploadUserInfo(UserInfo userInfo, Action<LogEventResponse> callback, string playerIdTarget)
	{
		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("UPLOAD_USER_INFO");
		request.SetEventAttribute("userInfo", JsonUtility.ToJson(userInfo));
		if (playerIdTarget != null)
			request.SetEventAttribute("playerIdTarget", playerIdTarget);
		request.Send(callback);
	}

	/// <summary>
	/// Makes the batch's uploads the player's current files.
	/// </summary>
	public void ReplaceBatchUpload(string batchId, Action<LogEventResponse> callback)
	{
		LogEventRequest_REPLACE_BATCH_UPLOAD request = new LogEventRequest_REPLACE_BATCH_UPLOAD();
		request.Set_batchId(batchId);
		request.Send(callback);
	}

	/// <summary>
	/// Deletes the player's uploads that no replaced batch holds.
	/// </summary>
	public void DeleteOrphanFiles(Action<LogEventResponse> callback)
	{
		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("DELETE_ORPHAN_FILES");
		request.Send(callback);
	}

	/// <summary>
	/// Downloads an uploaded file; the bytes are null when the server has no such upload.
	/// </summary>
	public void DownloadSaveGameByUploadId(string uploadId, Action<GetUploadedResponse, byte[]> callback)
	{
		GetUploadedRequest request = new GetUploadedRequest();
		request.SetUploadId(uploadId);
		request.Send(response =>
		{
			byte[] bytes = response.HasErrors ? null : GSServer.GetFile(response.Url);
			if (callback != null) { callback(response, bytes); }
		});
	}

	/// <summary>
	/// Downloads the player's current file of that name (or playerIdTarget's): the server names its
	/// upload id. Without one the download fails, and the callback gets that failure.
	/// </summary>
	public void DownloadSaveGameByName(string fileName, Action<GetUploadedResponse, byte[]> callback, string playerIdTarget)
	{
		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("GET_UPLOAD_ID_BY_NAME");
		request.SetEventAttribute("fileName", fileName);
		if (playerIdTarget != null)
			request.SetEventAttribute("playerIdTarget", playerIdTarget);
		request.Send(response =>
		{
			string uploadId = !response.HasErrors && response.ScriptData != null ? response.ScriptData.GetString("uploadId") : null;
			DownloadSaveGameByUploadId(uploadId, callback);
		});
	}
}
