using System;

/// <summary>
/// The player's live flags that the server sends at login; maintenance holds the cloud backup back.
/// </summary>
[Serializable]
public class LiveData
{
	public bool quarantine;
	public bool maintenance;
}
