using System;

/// <summary>
/// A clan war as the server describes it: the players found as enemies and the orders given.
/// </summary>
public class ClanWarDetails
{
	[Serializable]
	public class WarPlayer
	{
		public string id;
		public int playerPower;
	}

	[Serializable]
	public class WarOrder
	{
		public string playerId;
		public int orderType;
		public int targetIndex;
		public string extraData;
		public DateTime time;
	}
}
