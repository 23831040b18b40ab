using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The chain of combats a live event plays, stage after stage. A stage names its combat and its
/// rival's level against the player's HQ level, may hold a special reward, and may have harder
/// forms for higher HQ levels.
/// </summary>
[Serializable]
public class SerializableChainedMatch
{
    [Serializable]
    public class Stage
    {
        public string combatPath;
        public int rivalLevelOffset;
        public int minHqLevel;
        public Stage[] byHqLevel;
        public bool hasSpecialReward;
        public ChestReward.ChestRewardInfo specialReward;
    }

    public LiveMatchesType chainedType;
    public Stage[] stages;

    [JsonIgnore]
    public bool IsConfigured { get; set; }

    /// <summary>
    /// The stage at that index in the form for that HQ level: the last of its HQ forms that the level
    /// reaches, else the stage itself.
    /// </summary>
    public Stage GetStage(int _index, int _hqLevel)
    {
        Stage stage = stages[_index];
        if (stage.byHqLevel != null)
        {
            foreach (Stage form in stage.byHqLevel)
            {
                if (_hqLevel >= form.minHqLevel)
                {
                    stage = form;
                }
            }
        }
        return stage;
    }

    /// <summary>
    /// The match to play at that stage: its combat, its rival's level (at least 1) and, when given,
    /// the generated rival's seed, name and skin.
    /// </summary>
    public MatchSnapshot GenerateMatchSnapshot(int _index, int _hqLevel, MatchsFactory.GenerationDataForSnapshots _generationData)
    {
        Stage stage = GetStage(_index, _hqLevel);
        MatchSnapshot snapshot = new MatchSnapshot();
        snapshot.combatPath = stage.combatPath;
        snapshot.rivalLevel = Mathf.Max(1, _hqLevel + stage.rivalLevelOffset);
        if (_generationData != null)
        {
            snapshot.seed = _generationData.seed;
            snapshot.rivalName = _generationData.fighterName;
            snapshot.rivalSkin = _generationData.skinConfig;
        }
        return snapshot;
    }
}
