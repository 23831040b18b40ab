/// <summary>
/// The group of an A/B experiment that the player is in.
/// </summary>
public enum SegmentTypes
{
    A,
    B,
}
