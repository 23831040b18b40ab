/// <summary>
/// The kind of matches a live event plays: none, a fixed chain, or random combats renewed each day.
/// </summary>
public enum LiveMatchesType
{
    NULL,
    FIXED,
    RANDOM
}
