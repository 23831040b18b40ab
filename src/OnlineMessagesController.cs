using System.Collections.Generic;

/// <summary>
/// Holds the online messages that arrived and are not shown yet.
/// </summary>
public class OnlineMessagesController
{
	private static OnlineMessagesController instance;

	public List<OnlineMessage> newOnlineMessages = new List<OnlineMessage>();

	public static OnlineMessagesController Instance
	{
		get
		{
			if (instance == null)
				instance = new OnlineMessagesController();
			return instance;
		}
	}

	public void AddNewClanChestChallengeLeaderBoardMessage(OnlineMessage message)
	{
		newOnlineMessages.Add(message);
	}

	public bool ThereAreNewOnlineMessages()
	{
		return newOnlineMessages.Count > 0;
	}

	/// <summary>
	/// Moves the new messages into the player's log (each once) and hands them back.
	/// </summary>
	public List<OnlineMessage> ProcessAndRetrieveNewOnlineMessages()
	{
		List<OnlineMessage> processed = new List<OnlineMessage>(newOnlineMessages);
		newOnlineMessages.Clear();
		processed.ForEach(GameFSM.gameData.RegisterSingleOnlineMessageInLog);
		return processed;
	}
}
