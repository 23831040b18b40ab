/*
 * Holds one clan chest challenge: its ID, leaderboard entries, participant names, end date and
 * three tier goals, all set once through the constructor and read through getters. ToString turns
 * the goals, the end date and each leaderboard row into multi-line text.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class ClanChestChallenge
{	
	[SerializeField]
	private ClanChestChallengeLeaderBoardEntry[] m_leaderBoard;

	[SerializeField]
	private string[] m_participants;

	[SerializeField]
	private int m_tier1Goal;

	[SerializeField]
	private int m_tier2Goal;

	[SerializeField]
	private int m_tier3Goal;

	[SerializeField]
	private string m_id = string.Empty;
	public string ID
	{
		get
		{
			return m_id;
		}
	}

	private DateTime m_endDate = DateTime.MinValue;

	public ClanChestChallengeLeaderBoardEntry[] LeaderBoard
	{
		get
		{
			return m_leaderBoard;
		}
	}

	public string[] Participants
	{
		get
		{
			return m_participants;
		}
	}

	public DateTime EndDate
	{
		get
		{
			return m_endDate;
		}
	}

	public int Tier1Goal
	{
		get 
		{
			return m_tier1Goal;
		}
	}

	public int Tier2Goal
	{
		get
		{
			return m_tier2Goal;
		}		
	}

	public int Tier3Goal
	{
		get
		{
			return m_tier3Goal;
		}
	}

	public ClanChestChallenge(string id, ClanChestChallengeLeaderBoardEntry[] leaderBoard, string[] participants, DateTime endDate, int tier1, int tier2, int tier3)
	{
		m_id = id;
		m_leaderBoard = leaderBoard;
		m_participants = participants;		
		m_endDate = endDate;
		m_tier1Goal = tier1;
		m_tier2Goal = tier2;
		m_tier3Goal = tier3;
	}	

	public override string ToString()
	{
		// The capacity of 100 is only a starting size; the builder grows as the leaderboard rows
		// are added.
		StringBuilder sb = new StringBuilder(100);
		sb.Append("Tier 1 goal: " );
		sb.Append(Tier1Goal.ToString());
		sb.Append("\n");
		sb.Append("Tier 2 goal: ");
		sb.Append(Tier2Goal.ToString());
		sb.Append("\n");
		sb.Append("Tier 3 goal: ");
		sb.Append(Tier3Goal.ToString());
		sb.Append("\n\n");
		sb.Append("End date: ");
		// "F" is the full date and long time pattern of the current culture.
		sb.Append(EndDate.ToString("F"));
		sb.Append("\n\n");
		sb.Append("<--LeaderBoard-->");
		sb.Append("\n");

		// Rows appear in array order, not sorted by Position, and m_leaderBoard must not be null
		// here.
		foreach (ClanChestChallengeLeaderBoardEntry entry in m_leaderBoard)
		{
			sb.Append("Position: " + entry.Position.ToString());
			sb.Append(" Name: " + entry.PlayerName.ToString());
			sb.Append(" Score: " + entry.Score.ToString());
			sb.Append("\n");
		}

		return sb.ToString();
	}
}
