using System;

/// <summary>
/// The player's account: the id the server knows the player by.
/// </summary>
[Serializable]
public class UserInfo
{
    public string userId;

    /// <summary>
    /// The id is kept plain, so the safe read and the plain read give the same.
    /// </summary>
    public string GetUserId(bool _safe)
    {
        return userId;
    }
}
