using System;

/// <summary>
/// One match as it is to be played: the combat, the rival's level and the values its rival is
/// generated from.
/// </summary>
[Serializable]
public class MatchSnapshot
{
    public string combatPath;
    public int rivalLevel;
    public int seed;
    public string rivalName;
    public SkinConfigScriptableObject rivalSkin;
}
