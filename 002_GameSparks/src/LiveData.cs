using System;

/// <summary>
/// The player's live flags that the server sends at login.
/// </summary>
[Serializable]
public class LiveData
{
	public bool quarantine;
}
