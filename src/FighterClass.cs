using System;
using UnityEngine;

/// <summary>
/// A fighter class's characters: each look (visual prefab) with the key of its description.
/// </summary>
public class FighterClass : ScriptableObject
{
    [Serializable]
    public class CharacterInfo
    {
        public string visualPrefab;
        public string descriptionKey;
    }

    public CharacterInfo[] characters = new CharacterInfo[0];

    public CharacterInfo GetCharacterInfo(string _visualPrefab)
    {
        return Array.Find(characters, _character => _character.visualPrefab == _visualPrefab);
    }
}
