/*
 * Wraps GameSparks log-event requests for clan wars, clan chest challenges, leaderboards, save
 * snapshots, data versions, localization deltas and debug logging, and turns each asynchronous
 * response into a caller callback. Each request method fills a request object with attributes,
 * sends it, and in the response handler treats "no errors" as success, usually parsing ScriptData
 * into game types first. Incoming clan-war script messages are decoded by RecievedClanWarEvent and
 * fanned out to multicast delegates that callers subscribe to through the Add/Remove method pairs.
 * Challenge change, expiry and script messages are forwarded to the shared
 * ClanChestChallengeController instance. Static helpers convert epoch milliseconds and swap
 * leaderboard keys while the live data's quarantine flag is set.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Core;
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

public partial class FENLAREXOnlineManager : MonoBehaviour
{

	/// <summary>
	/// Asks the server for candidate opponents near playerPower, within maxPowerDelta. The callback
	/// always gets a non-null list, which is empty on errors or when the "players" list is absent,
	/// together with a success flag that reflects only response.HasErrors.
	/// </summary>
	public void ClanWarsFindEnemyPlayers(string teamId, int playerPower, int maxPowerDelta, Action<List<ClanWarDetails.WarPlayer>, bool> callback)
	{

		LogEventRequest_CLAN_WARS_FIND_PLAYERS request = new LogEventRequest_CLAN_WARS_FIND_PLAYERS();
		request.Set_teamId(teamId);
		request.Set_playerPower(playerPower);
		request.Set_maxPowerDelta(maxPowerDelta);
		request.Send(
					(response) =>
					{
						List<ClanWarDetails.WarPlayer> players = new List<ClanWarDetails.WarPlayer>();
						if (!response.HasErrors)
						{
							GSData scriptData = response.ScriptData;
							if (scriptData != null)
							{
								List<GSData> list = scriptData.GetGSDataList("players");
								if (list != null)
								{
									for (int i = 0; i < list.Count; i++)
									{
										ClanWarDetails.WarPlayer warPlayer = new ClanWarDetails.WarPlayer();
										warPlayer.id = list[i].GetString("id");
										// A missing "power" value becomes 0 instead of leaving the
										// entry out.
										warPlayer.playerPower = list[i].GetInt("power").GetValueOrDefault();
										players.Add(warPlayer);
									}
								}
							}
						}
						if (callback != null) { callback(players, !response.HasErrors); }
					}
				);
	}

	/// <summary>
	/// Uses the generic LogEventRequest with an explicit event key and attributes, unlike the typed
	/// request classes used elsewhere.
	/// </summary>
	public void ClanWarsGiveOrder(string teamId, int orderType, int targetIndex, string extraData, Action<bool> callback)
	{
		// A null or empty extraData is sent as the literal four-character text "null", so the
		// attribute always carries a non-empty string.
		if (string.IsNullOrEmpty(extraData)) {
			extraData = "null";
		}

		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("CLAN_WARS_GIVE_ORDER");
		request.SetEventAttribute("teamId", teamId);
		request.SetEventAttribute("orderType", orderType);
		request.SetEventAttribute("targetIndex", targetIndex);
		request.SetEventAttribute("extraData", extraData);
		request.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					}
				);
	}

	public void ClanWarsEndClanWar(string ownerTeamId, bool force, Action<bool> callback)
	{
		LogEventRequest_CLAN_WARS_END_CLAN_WAR req = new LogEventRequest_CLAN_WARS_END_CLAN_WAR();
		req.Set_ownerTeamId(ownerTeamId);
		// The request carries the flag as an unsigned number: true becomes 1 and false becomes 0.
		req.Set_force(force ? (uint)1 : (uint)0);
		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					}
				);
	}


	public void ClanWarsHeartbeat(string ownerTeamId, bool force, Action<bool> callback)
	{
		LogEventRequest_CLAN_WARS_HEARTBEAT req = new LogEventRequest_CLAN_WARS_HEARTBEAT();
		req.Set_ownerTeamId(ownerTeamId);
		// Same 1/0 encoding of the bool as in ClanWarsEndClanWar.
		req.Set_force(force ? (uint)1 : (uint)0);
		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					}
				);
	}

	public void ClanWarsSkipPreview(string teamId, Action<bool> callback) {
		LogEventRequest_CLAN_WARS_SKIP_PREVIEW req = new LogEventRequest_CLAN_WARS_SKIP_PREVIEW();
		req.Set_teamId(teamId);
		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					}
				);
	}

	public void ClanWarsSkipWar(string teamId, Action<bool> callback) {
		LogEventRequest_CLAN_WARS_SKIP_WAR req = new LogEventRequest_CLAN_WARS_SKIP_WAR();
		req.Set_teamId(teamId);
		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					}
				);
	}

	/// <summary>
	/// Sends fame and playerPower to the server as plain event attributes; the callback only
	/// reports whether the response had errors.
	/// </summary>
	public void DebugSetFameAndPower(int fame, int playerPower, Action<bool> callback)
	{

		LogEventRequest request = new LogEventRequest();
		request.SetEventKey("DEBUG_SET_FAME_AND_POWER");
		request.SetEventAttribute("fame", fame);
		request.SetEventAttribute("playerPower", playerPower);
		request.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					}
				);
	}

	/// <summary>
	/// Decodes a clan-war script message by its integer "type" and raises the matching delegate, if
	/// anyone has subscribed.
	/// </summary>
	public void RecievedClanWarEvent(ScriptMessage_CLAN_WAR_EVENT gsMessage) {
		// A missing "type" is mapped to -1, which no case below handles unless ClanWarEventType
		// has a member with that value, so such a message is ignored.
		ClanWarEventType type = (ClanWarEventType)(gsMessage.Data.GetInt("type").HasValue ? gsMessage.Data.GetInt("type").Value : -1);
		switch (type) {
			case ClanWarEventType.ArenaStateChange:
				int arenaIndex = gsMessage.Data.GetInt("arenaIndex").HasValue ? gsMessage.Data.GetInt("arenaIndex").Value : 0;
				// Heat values are read as integers and widened to float, so fractional heat in the
				// message is not kept.
				float heat1 = gsMessage.Data.GetInt("heat1").HasValue ? gsMessage.Data.GetInt("heat1").Value : 0;
				float heat2 = gsMessage.Data.GetInt("heat2").HasValue ? gsMessage.Data.GetInt("heat2").Value : 0;
				int score = gsMessage.Data.GetInt("score").HasValue ? gsMessage.Data.GetInt("score").Value : 0;
				// Arguments go out as (arenaIndex, score, heat1, heat2), which is not the order
				// they are read in; subscribers must follow this order.
				if (arenaStateChangeCallback != null) { arenaStateChangeCallback(arenaIndex, score, heat1, heat2); }
				break;

			case ClanWarEventType.ConfigurationChange:
				if (clanWarConfigChangeCallback != null) { clanWarConfigChangeCallback(); }
				break;

			case ClanWarEventType.Order:
				ClanWarDetails.WarOrder order = new ClanWarDetails.WarOrder();
				order.playerId = gsMessage.Data.GetString("playerId");
				order.orderType = gsMessage.Data.GetInt("orderType").GetValueOrDefault();
				order.targetIndex = gsMessage.Data.GetInt("targetIndex").GetValueOrDefault();
				order.extraData = gsMessage.Data.GetString("extraData");
				// The "time" value is taken as epoch milliseconds; a missing value becomes 0 and
				// so the epoch itself.
				order.time = EpochToDateTime(gsMessage.Data.GetLong("time").GetValueOrDefault());
				if (clanWarOrderCallback != null) { clanWarOrderCallback(order); }
				break;
		}
	}

	/// <summary>
	/// Each pair combines or removes a handler on a multicast delegate; removing a handler that was
	/// never added leaves the delegate unchanged.
	/// </summary>
	public void AddArenaStateChangeCallback(Action<int, int, float, float> callback) { arenaStateChangeCallback += callback; }
	public void RemoveArenaStateChangeCallback(Action<int, int, float, float> callback) { arenaStateChangeCallback -= callback; }
	public void AddClanWarConfigChangeCallback(Action callback) { clanWarConfigChangeCallback += callback; }
	public void RemoveClanWarConfigChangeCallback(Action callback) { clanWarConfigChangeCallback -= callback; }
	public void AddClanWarOrderCallback(Action<ClanWarDetails.WarOrder> callback) { clanWarOrderCallback += callback; }
	public void RemoveClanWarOrderCallback(Action<ClanWarDetails.WarOrder> callback) { clanWarOrderCallback -= callback; }

	/// <summary>
	/// Creates a clan chest task that ends at nextDayOfWeek, with three score thresholds. The
	/// callback gets (success, challengeId, errorMessage), where both strings default to empty.
	/// </summary>
	public void CreateClanChestChallenge(uint tier1, uint tier2, uint tier3, DateTime nextDayOfWeek, Action<bool, string, string> callback, bool force = false)
	{
		LogEventRequest_CREATE_CLAN_TASK request = new LogEventRequest_CREATE_CLAN_TASK();
		// The end date goes out as a full date/time string ("F") in the invariant culture, so its
		// text is the same on every device.
		request.Set_endDate(nextDayOfWeek.ToString("F", CultureInfo.InvariantCulture));
		request.Set_scoreToWinTier1(tier1);
		request.Set_scoreToWinTier2(tier2);
		request.Set_scoreToWinTier3(tier3);
		// The force attribute is set only when true; otherwise it is left off the request
		// entirely.
		if (force) { request.Set_force(1); }

		request.Send(
					(response) =>
					{
						bool success = false;
						string challengeID = string.Empty;
						string errorMessage = string.Empty;
						if (!response.HasErrors)
						{
							GSData scriptData = response.ScriptData;
							if (scriptData != null)
							{
								// Success needs both an error-free response and ScriptData; an
								// error-free response without ScriptData still reports failure.
								success = true;
								challengeID = scriptData.GetString("challengeId");
							}
						}
						else
						{
							// Only one error shape is translated: ERROR_2 with usersToChallenge
							// equal to "REQUIRED" becomes "INSUFFICIENT_MEMBERS"; any other error
							// leaves errorMessage empty.
							GSData error2 = response.Errors.GetGSData("ERROR_2");
							if (error2 != null && error2.ContainsKey("usersToChallenge"))
							{
								string usersToChallenge = error2.GetString("usersToChallenge");
								if (usersToChallenge == "REQUIRED")
								{
									errorMessage = "INSUFFICIENT_MEMBERS";
								}
							}
						}

						if (callback != null) { callback(success, challengeID, errorMessage); }
					}
				);
	}

	public void FinishClanChestChallenge(string challengeID, Action<bool> callback)
	{
		LogEventRequest_FINISH_CLAN_TASK request = new LogEventRequest_FINISH_CLAN_TASK();
		request.Set_challengeId(challengeID);

		request.Send(
					(response) =>
					{
						bool success = !response.HasErrors;
						if (callback != null) { callback(success); }
					});
	}

	public void PostClanChestLeaderBoard(string challengeID, long score, Action<bool> callback)
	{
		LogEventRequest_POST_TO_LEADERBOARD request = new LogEventRequest_POST_TO_LEADERBOARD();
		request.Set_challengeId(challengeID);
		// The score is sent as the request's score1 attribute, which is the same field
		// GetChallengeLeaderBoard later reads back for each entry.
		request.Set_score1(score);

		request.Send(
					(response) =>
					{
						bool success = !response.HasErrors;
						if (callback != null) { callback(success); }
					});
	}

	/// <summary>
	/// Builds a ClanChestChallenge from the response's leaderboard, participants, extraData tier
	/// values and endDate. The callback gets (false, null) on errors or when ScriptData is absent.
	/// </summary>
	public void GetClanChestChallengeData(string challengeId, Action<bool, ClanChestChallenge> callback)
	{
		LogEventRequest_GET_CHALLENGE_DATA req = new LogEventRequest_GET_CHALLENGE_DATA();
		req.Set_challengeId(challengeId);

		req.Send(response =>
					{
						ClanChestChallenge challengeData = null;
						bool success = false;
						if (!response.HasErrors)
						{
							GSData scriptData = response.ScriptData;
							if (scriptData != null)
							{
								success = true;
								List<GSData> leaderBoard = scriptData.GetGSDataList("leaderboard");
								List<string> participants = scriptData.GetStringList("participants");

								GSData extraData = scriptData.GetGSData("extraData");
								// Missing tier values fall back to 0.
								int valueTier1 = extraData.GetInt("valueTier1").HasValue ? extraData.GetInt("valueTier1").Value : 0;
								int valueTier2 = extraData.GetInt("valueTier2").HasValue ? extraData.GetInt("valueTier2").Value : 0;
								int valueTier3 = extraData.GetInt("valueTier3").HasValue ? extraData.GetInt("valueTier3").Value : 0;

								// endDate arrives as epoch milliseconds and is converted with
								// EpochToDateTime.
								DateTime endDate = EpochToDateTime(scriptData.GetLong("endDate").GetValueOrDefault());

								challengeData = new ClanChestChallenge(challengeId, GetChallengeLeaderBoard(leaderBoard), participants.ToArray(), endDate, valueTier1, valueTier2, valueTier3);
							}
						}

						if (callback != null) { callback(success, challengeData); }
					});
	}

	/// <summary>
	/// Reduces the server's string flags to a ClanChestCloudState. NONE means an error or no
	/// ScriptData, RUNNING is the default once ScriptData exists, HAS_FINISHED wins when set, and
	/// OUT_OF_DATE is checked only when the task is not finished.
	/// </summary>
	public void IsChallengeClanChestFinished(string challengeID, Action<bool, ClanChestCloudState> callback)
	{
		LogEventRequest_IS_CHALLENGE_FINISHED req = new LogEventRequest_IS_CHALLENGE_FINISHED();
		req.Set_challengeID(challengeID);

		req.Send(response =>
					{
						bool success = false;
						bool finished = false;
						ClanChestCloudState state = ClanChestCloudState.NONE;
						if (!response.HasErrors)
						{
							GSData scriptData = response.ScriptData;
							if (scriptData != null)
							{
								state = ClanChestCloudState.RUNNING;
								string hasFinished = scriptData.GetString("HAS_FINISHED");
								// Success depends only on whether HAS_FINISHED parses as a bool
								// (case-insensitive "true" or "false"). For example, "False" with
								// OUT_OF_DATE "True" yields (true, OUT_OF_DATE), while a missing
								// HAS_FINISHED yields success false but can still report RUNNING
								// or OUT_OF_DATE.
								if (Boolean.TryParse(hasFinished, out finished))
								{
									success = true;
								}
								if (finished)
								{
									state = ClanChestCloudState.HAS_FINISHED;
								}
								else
								{
									string outOfDate = scriptData.GetString("OUT_OF_DATE");
									bool isOutOfDate = false;
									if (Boolean.TryParse(outOfDate, out isOutOfDate))
									{
										if (isOutOfDate)
										{
											state = ClanChestCloudState.OUT_OF_DATE;
										}
									}
								}
							}
						}

						if (callback != null) { callback(success, state); }
					});

	}

	/// <summary>
	/// Converts leaderboard rows into an array of the same length and order. A missing rank or
	/// score1 becomes 0, and a missing userId becomes "unknownID".
	/// </summary>
	private ClanChestChallengeLeaderBoardEntry[] GetChallengeLeaderBoard(List<GSData> leaderBoard)
	{
		ClanChestChallengeLeaderBoardEntry[] entries = new ClanChestChallengeLeaderBoardEntry[leaderBoard.Count];

		int index = 0;
		foreach (GSData entry in leaderBoard)
		{
			entries[index] = new ClanChestChallengeLeaderBoardEntry(entry.GetInt("rank").HasValue ? entry.GetInt("rank").Value : 0, entry.GetString("userName"), entry.GetInt("score1").HasValue ? entry.GetInt("score1").Value : 0, entry.GetString("userId") ?? "unknownID");
			index++;
		}

		return entries;
	}

	/// <summary>
	/// These three handlers do no work of their own; they pass the message unchanged to the shared
	/// ClanChestChallengeController instance.
	/// </summary>
	private void OnChallengeChanged(ChallengeChangedMessage message)
	{
		ClanChestChallengeController.Instance.ChallengeChanged(message);
	}

	private void OnChallengeExpires(ChallengeExpiredMessage message)
	{
		ClanChestChallengeController.Instance.ChallengeExpires(message);
	}

	private void OnScriptMessasge(ScriptMessage message)
	{
		ClanChestChallengeController.Instance.MessageReceived(message);
	}

	/// Online leaderboard requests
	public void GetLastLeaderboard(string shortCode, string countryCode, Action<List<string>, bool> callback)
	{

		LogEventRequest_GET_LAST_LEADERBOARD req = new LogEventRequest_GET_LAST_LEADERBOARD();
		req.Set_shortCode(shortCode);
		// A null country code is sent as an empty string, so the attribute is always set.
		if (string.IsNullOrEmpty(countryCode)) { countryCode = string.Empty; }
		req.Set_countryCode(countryCode);

		// Each leaderboard entry is passed back as its raw JSON text for the caller to parse. The
		// list is empty on errors or when "entries" is absent.
		req.Send(response =>
					{
						List<string> jsons = new List<string>();
						if (!response.HasErrors)
						{
							GSData scriptData = response.ScriptData;
							if (scriptData != null && scriptData.ContainsKey("entries"))
							{
								List<GSData> list = scriptData.GetGSDataList("entries");
								if (list != null)
								{
									int i = 0;
									for (int n = list.Count; i < n; i++)
									{
										jsons.Add(list[i].JSON);
									}
								}
							}
						}
						if (callback != null) { callback(jsons, !response.HasErrors); }
					});
	}

	/// <summary>
	/// Uploads a base64 save snapshot with summary stats, so a player's progress can be listed
	/// without decoding gameData.
	/// </summary>
	public void SaveSnapshot(string base64, int level, int fame, int prestige, int power, int progress, int cityLevel,
		Action<bool> callback)
	{
		LogEventRequest_SAVE_SNAPSHOT req = new LogEventRequest_SAVE_SNAPSHOT();
		req.Set_gameData(base64);
		req.Set_level(level);
		req.Set_fame(fame);
		req.Set_prestige(prestige);
		req.Set_power(power);
		req.Set_progress(progress);
		req.Set_cityLevel(cityLevel);
		// Estimates the decoded size, because base64 turns every 3 bytes into 4 characters: 400
		// characters give 300. Trailing '=' padding is not subtracted, so the result can be up to
		// 2 bytes larger than the real size.
		req.Set_fileSize(Mathf.RoundToInt(base64.Length * 0.75f));
		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					});
	}

	/// <summary>
	/// Like SaveSnapshot, but stores the snapshot for targetPlayerId with a caller-supplied
	/// timestamp and sends no fileSize.
	/// </summary>
	public void SendRecoverySnapshot(string targetPlayerId, string base64, int level, int fame, int prestige, int power, int progress, int cityLevel, long timestamp, Action<bool> callback)
	{

		LogEventRequest_SEND_RECOVERY_SNAPSHOT req = new LogEventRequest_SEND_RECOVERY_SNAPSHOT();
		req.Set_targetPlayerId(targetPlayerId);
		req.Set_gameData(base64);
		req.Set_level(level);
		req.Set_fame(fame);
		req.Set_prestige(prestige);
		req.Set_power(power);
		req.Set_progress(progress);
		req.Set_cityLevel(cityLevel);
		req.Set_timestamp(timestamp);
		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					});
	}

	/// <summary>
	/// Pages through stored snapshots for a player, using entryCount and offset.
	/// </summary>
	public void GetRecoveryData(string targetPlayerId, int entryCount, int offset, Action<List<OnlineMessageRecoveryData>, bool> callback)
	{

		LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER req = new LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER();
		req.Set_targetPlayerId(targetPlayerId);
		req.Set_entryCount(entryCount);
		req.Set_offset(offset);

		req.Send(
					(response) =>
					{
						List<OnlineMessageRecoveryData> datas = new List<OnlineMessageRecoveryData>();
						if (!response.HasErrors)
						{
							GSData scriptData = response.ScriptData;
							if (scriptData != null && scriptData.ContainsKey("result"))
							{
								List<GSData> list = scriptData.GetGSDataList("result");
								for (int i = 0; i < list.Count; i++)
								{
									GSData gsd = list[i];
									if (gsd != null)
									{
										OnlineMessageRecoveryData data = new OnlineMessageRecoveryData();
										// PlayerID is taken from the request argument, not from
										// the response.
										data.PlayerID = targetPlayerId;
										data.l = gsd.GetInt("level").GetValueOrDefault();
										data.t = gsd.GetLong("time").GetValueOrDefault();
										data.f = gsd.GetInt("fame").GetValueOrDefault();
										data.a = gsd.GetInt("prestige").GetValueOrDefault();
										data.b = gsd.GetInt("power").GetValueOrDefault();
										data.c = gsd.GetInt("progress").GetValueOrDefault();
										data.e = gsd.GetInt("cityLevel").GetValueOrDefault();
										data.d = gsd.GetString("gameData");
										// Entries without gameData are dropped, so the list can be
										// shorter than entryCount even when the call succeeds.
										if (!string.IsNullOrEmpty(data.d))
										{
											datas.Add(data);
										}
									}
								}
							}
						}
						if (callback != null) { callback(datas, !response.HasErrors); }
					});
	}

	/// <summary>
	/// Sets or, with autoIncrement, bumps the stored version for dataType. The callback gets the
	/// version the server reports, or 0 when the response has errors.
	/// </summary>
	public void SetDataVersion(string dataType, int version, bool autoIncrement, Action<int, bool> callback)
	{

		LogEventRequest_SET_DATA_VERSION req = new LogEventRequest_SET_DATA_VERSION();
		req.Set_type(dataType);
		req.Set_version(version);
		req.Set_autoIncrement(autoIncrement ? (uint)1 : (uint)0);

		req.Send(
					(response) =>
					{
						int retVal = 0;
						if (!response.HasErrors)
						{
							retVal = response.ScriptData.GetInt("version").GetValueOrDefault();
						}
						if (callback != null) { callback(retVal, !response.HasErrors); }
					});
	}

	public void UploadLocalizationDelta(string base64, Action<bool> callback)
	{

		LogEventRequest_UPLOAD_LOCALIZATION_DELTA req = new LogEventRequest_UPLOAD_LOCALIZATION_DELTA();
		req.Set_base64(base64);

		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					});
	}

	/// <summary>
	/// The callback gets the base64 text, or null on errors or when ScriptData is absent.
	/// </summary>
	public void DownloadLocalizationDelta(Action<string, bool> callback)
	{
		LogEventRequest_DOWNLOAD_LOCALIZATION_DELTA req = new LogEventRequest_DOWNLOAD_LOCALIZATION_DELTA();
		req.Send(
					(response) =>
					{
						string content = null;
						if (!response.HasErrors)
						{
							if (response.ScriptData != null)
							{
								content = response.ScriptData.GetString("base64");
							}
						}
						if (callback != null) { callback(content, !response.HasErrors); }
					});
	}

	/// GSM Utils
	public static DateTime EpochToDateTime(long timeInEpoch)
	{
		DateTime retVal = new DateTime(1970, 1, 1);
		retVal = retVal.AddMilliseconds(timeInEpoch);
		return retVal;
	}

	public static TimeSpan MSToTimeSpan(int timeInMilliSeconds)
	{
		// The millisecond argument is normalized by TimeSpan, so 1500 becomes 1 second and 500
		// milliseconds.
		return new TimeSpan(0, 0, 0, 0, timeInMilliSeconds);
	}

	/// <summary>
	/// Maps leaderboard and event keys to their quarantine versions only while live data exists and
	/// its quarantine flag is set. For example, "UpdateLeagueScores" becomes
	/// "UpdateLeagueScoresQuarantine" and "GENERAL_RANKING_LB" becomes "QuarantineRanking".
	/// Unlisted keys and null come back unchanged.
	/// </summary>
	public static string GetQuarantineKeyIfRequired(string key)
	{
		if (GameFSM.liveData != null && GameFSM.liveData.quarantine)
		{
			if (key != null) {
				switch (key) {
				case "UpdateLeagueScores":
				case "UpdateLeagueScoresLocal":
					key += "Quarantine";
					break;
				case "GENERAL_RANKING_LB":
					key = "QuarantineRanking";
					break;
				case "GENERAL_RANKING_LB_LOCAL":
					key = "QuarantineRankingLocal";
					break;
				case "MATCHMAKING_POWER_LB":
					key = "QuarantineMatchmaking";
					break;
				}
			}
		}
		return key;
	}


	/// <summary>
	/// Sends a test event; the callback only reports whether the response had errors.
	/// </summary>
	public void SendTestEvent(Action<bool> callback)
	{
		LogEventRequest_TEST_EVENT req = new LogEventRequest_TEST_EVENT();

		req.Send(
					(response) =>
					{
						if (!response.HasErrors) {
							GSData scriptData = response.ScriptData;
							if (scriptData != null && scriptData.ContainsKey("somethingNastyThisWayComes")) {
								int size = response.ScriptData.GetIntSafe("somethingNastyThisWayComes", 0).GetValueOrDefault();
							}
						}
						if (callback != null) { callback(!response.HasErrors); }
					});
	}

	/// <summary>
	/// Empty or null arguments are replaced with defaults, "Error" for the type and "None" for the
	/// clan id and message, so every attribute is sent non-empty.
	/// </summary>
	public void SendDebugLog(string message, string type, string clanId, Action<bool> callback)
	{
		type = !string.IsNullOrEmpty(type) ? type : "Error";
		clanId = !string.IsNullOrEmpty(clanId) ? clanId : "None";
		message = !string.IsNullOrEmpty(message) ? message : "None";
		LogEventRequest_DEBUG_LOG req = new LogEventRequest_DEBUG_LOG();
		req.Set_type(type);
		req.Set_clanId(clanId);
		req.Set_message(message);

		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					});
	}

	/// <summary>
	/// Sends a shard lookup event with no attributes; the callback only reports whether the
	/// response had errors.
	/// </summary>
	public void FindShard(Action<bool> callback)
	{
		LogEventRequest_FIND_SHARD req = new LogEventRequest_FIND_SHARD();

		req.Send(
					(response) =>
					{
						if (callback != null) { callback(!response.HasErrors); }
					});
	}
}
