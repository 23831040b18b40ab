/*
 * Live match set with fixed content: fighter class restrictions, a skin color override, bonuses
 * and a chained match. It also keeps a runtime flag that tells callers whether configuration is
 * still needed.
 */
using UnityEngine;
using System;

[Serializable]
public class SerializableLiveMatchesFixed : SerializableLiveMatches
{
    public enum BonusType
    {
        None,
        DoubleXP,
        DougleReward
    }

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private FighterClassRestrictionsSV[] m_fighterClassRestrictions = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_eventSkinColorOverride;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private BonusType[] m_specialBonuses = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private SerializableChainedMatch m_chainedMatch = null;

    /// <summary>
    /// Neither JSON nor Unity serializes this field, so each new instance starts as needing
    /// configuration.
    /// </summary>
    private bool m_isConfigure = false;

    public SerializableChainedMatch GetChainedMatch()
    {
        return m_chainedMatch;
    }

    public FighterClassRestrictionsSV[] GetFightersRestrictions()
    {
        return m_fighterClassRestrictions;
    }

    public string GetSkinColorOverride()
    {
        return m_eventSkinColorOverride;
    }

    public bool HasToConfigure()
    {
        return !m_isConfigure;
    }

    public void IsConfigured(bool configured)
    {
        m_isConfigure = configured;
    }

    /// <summary>
    /// Replaces the chained match that was loaded from data with the one passed in.
    /// </summary>
    public void SetFixedFromRandomMatches(SerializableChainedMatch chainedMatch)
    {
        this.m_chainedMatch = chainedMatch;
    }
}
