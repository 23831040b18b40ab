using System;

/// <summary>
/// The player's game state, kept in the local save and backed up online.
/// </summary>
[Serializable]
public class GameData
{
}
