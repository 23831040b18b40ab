using System;

/// <summary>
/// One saved snapshot of a player, as sent for a recovery: l level, t time, f fame, a prestige, b power,
/// c progress, e city level, d the game data (base64).
/// </summary>
[Serializable]
public class OnlineMessageRecoveryData
{
	public string PlayerID;
	public int l;
	public long t;
	public int f;
	public int a;
	public int b;
	public int c;
	public int e;
	public string d;
}
