using System;

/// <summary>
/// The player's account data, saved apart from the game state.
/// </summary>
[Serializable]
public class UserSaveGame
{
    public UserInfo user = new UserInfo();

    public UserInfo GetUserInfo()
    {
        return user;
    }
}
