using UnityEngine;

/// <summary>
/// A fighter skin colour set that a season event gives its generated rivals.
/// </summary>
public class SkinConfigScriptableObject : ScriptableObject
{
}
