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
    /// The key's text with its {0}, {1}... placeholders filled by the values in order.
    /// </summary>
    public static string Get(string _key, params string[] _values)
    {
        return string.Format(Get(_key), _values);
    }

    /// <summary>
    /// The key's text with a placeholder replaced by a value.
    /// </summary>
    public static string GetAndReplace(string _key, string _placeholder, string _value)
    {
        return Get(_key).Replace(_placeholder, _value);
    }
}
