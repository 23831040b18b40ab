using System;
using System.Collections.Generic;

/// <summary>
/// The player's game state, kept in the local save and backed up online.
/// </summary>
[Serializable]
public class GameData
{
    /// <summary>
    /// The orbs by "COLOR_SIZE" key, plain and scrambled (OrbManager keeps both in step).
    /// </summary>
    public Dictionary<string, int> orbs = new Dictionary<string, int>();
    public Dictionary<string, ScrambledInt> scrambledOrbs = new Dictionary<string, ScrambledInt>();
}
