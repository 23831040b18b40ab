using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress in one run of a live event, kept in the save (GameData) under the event's
/// data id: the stage reached, the lives left, the HQ level the stages were sized for, whether it is
/// completed, and extra values that the event's matches keep (the day of the daily combats).
/// </summary>
[Serializable]
public class LiveEventData
{
    public int stageIndex;
    public int livesLeft;
    public int playerHqLevelWhenJoined;
    public bool completed;
    public Dictionary<string, string> extraData = new Dictionary<string, string>();

    public bool HasExtraData(string _key)
    {
        return extraData.ContainsKey(_key);
    }

    public string GetExtraData(string _key)
    {
        return extraData[_key];
    }

    public void SetExtraData(string _key, string _value)
    {
        extraData[_key] = _value;
    }
}
