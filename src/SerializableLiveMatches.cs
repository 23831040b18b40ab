/*
 * Base entry for a live event's match set, with an id and a world map prefab path. The match type
 * is kept only through JSON and SetMatchesType.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using Reborn;

[Serializable]
public class SerializableLiveMatches : CollectionEntry
{
    [JsonIgnore]
    [TextArea]
    [SerializeField]
    private string m_developerNotes = null;

    /// <summary>
    /// Combat path to the prefab that will be shown in the world map
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_worldMapPrefabPath;

    /// <summary>
    /// Without SerializeField this private field is not saved by Unity, only through JSON.
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    private LiveMatchesType m_securityLiveMatchType = LiveMatchesType.NULL;

    public string GetId()
    {
        return this.id;
    }

    public string GetWorldMapPrefabPath()
    {
        return m_worldMapPrefabPath;
    }

    public void SetMatchesType(LiveMatchesType type)
    {
        m_securityLiveMatchType = type;
    }

    public LiveMatchesType GetMatchesType()
    {
        return m_securityLiveMatchType;
    }
}
