using UnityEngine;

/// <summary>
/// A fighter stat as a data asset; its name is the stat's name.
/// </summary>
public class FighterStatSO : ScriptableObject
{
}
