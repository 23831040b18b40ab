/// <summary>
/// The game's texts by key. No text table ships with the scripts, so a key reads as itself.
/// </summary>
public static class RebornLocalization
{
    public static string Get(string _key)
    {
        return _key;
    }
}
