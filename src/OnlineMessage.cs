using System;

/// <summary>
/// A message for the player's inbox: its texts, who sent it, when it arrives and when it expires.
/// </summary>
[Serializable]
public class OnlineMessage
{
	public string id;
	public OnlineMessageType messageType;
	public OnlineMessageTarget messageTarget;
	public string titleKey;
	public string descriptionKey;
	public string body;
	public string source;
	public DateTime deliveryDate;
	public DateTime dateOfExpiry;
	public bool hasToShowAutomatically;
	public bool m_needToBeMarkAsReadOnServer;
}
