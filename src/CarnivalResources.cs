/// <summary>
/// The resources of a season event's carnival: the spin ticket and the keys of its two chests.
/// </summary>
public enum CarnivalResources
{
    Ticket,
    NormalKey,
    SpecialKey
}
