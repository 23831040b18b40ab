/// <summary>
/// The game's texts by key. No text table ships with the scripts, so a key reads as itself.
/// </summary>
public static class RebornLocalization
{
    public static string Get(string _key)
    {
        return _key;
    }

    /// <summary>
    /// The key's text with a placeholder replaced by a value.
    /// </summary>
    public static string GetAndReplace(string _key, string _placeholder, string _value)
    {
        return Get(_key).Replace(_placeholder, _value);
    }
}
