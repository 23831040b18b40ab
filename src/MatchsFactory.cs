using System;

/// <summary>
/// Builds the matches of the game's events.
/// </summary>
public static class MatchsFactory
{
    /// <summary>
    /// The values a generated match's rival is made from: the seed, a name and a skin.
    /// </summary>
    [Serializable]
    public class GenerationDataForSnapshots
    {
        public int seed;
        public string fighterName;
        public SkinConfigScriptableObject skinConfig;
    }
}
