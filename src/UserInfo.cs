using System;

/// <summary>
/// The player's account: the id the server knows the player by, the progress the cloud backup
/// watches (experience, fame, league division) and when the backup last wrote online.
/// </summary>
[Serializable]
public class UserInfo
{
    public string userId;
    public int xp;
    public int fame;
    public int division;
    public DateTime lastTimeWriteOnlineUtc;

    /// <summary>
    /// The id is kept plain, so the safe read and the plain read give the same.
    /// </summary>
    public string GetUserId(bool _safe = false)
    {
        return userId;
    }

    // Like the id, the progress is kept plain: the safe and the plain reads give the same.
    public int GetXp(bool _safe)
    {
        return xp;
    }

    public int GetFame(bool _safe)
    {
        return fame;
    }

    public int GetDivision(bool _safe)
    {
        return division;
    }

    public void SetLastTimeWriteOnlineUtc(DateTime _time)
    {
        lastTimeWriteOnlineUtc = _time;
    }
}
