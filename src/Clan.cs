using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;

/// <summary>
/// The player's clan (a server team): its id, name, members and the clan chest challenge it runs.
/// Current is null while the player has no clan or it is not loaded yet.
/// </summary>
[Serializable]
public class Clan
{
	public string teamId;
	public string teamName;
	public List<ClanMember> members = new List<ClanMember>();
	public string m_clanChestChallengeId;

	public static Clan Current { get; private set; }

	public static bool HasClan { get { return Current != null; } }

	/// <summary>
	/// The logged-in player's entry among the members.
	/// </summary>
	public static ClanMember CurrentMember
	{
		get
		{
			if (Current == null)
				return null;
			string userId = GameFSM.userSaveGame.GetUserInfo().GetUserId(false);
			return Current.members.Find(member => member.id == userId);
		}
	}

	/// <summary>
	/// Loads the player's clan from the server, or keeps the one loaded unless forced. The callback
	/// gets false when the request fails; Current stays as it was then.
	/// </summary>
	public static void GetMyClan(Action<bool> callback, bool force)
	{
		if (Current != null && !force)
		{
			callback(true);
			return;
		}

		new GetMyTeamsRequest().Send(response =>
		{
			if (!response.HasErrors)
			{
				Clan clan = null;
				foreach (var team in response.Teams)
				{
					clan = new Clan();
					clan.teamId = team.TeamId;
					clan.teamName = team.TeamName;
					foreach (var player in team.Members)
						clan.members.Add(new ClanMember { id = player.Id });
					if (response.ScriptData != null)
						clan.m_clanChestChallengeId = response.ScriptData.GetString("clanChestChallengeId");
				}
				Current = clan;
			}
			callback(!response.HasErrors);
		});
	}
}
