using System;

/// <summary>
/// A gladiator as the save keeps it: who it is, its class, rarity and look, its meta level and its
/// health (1 is unhurt).
/// </summary>
[Serializable]
public class FighterData
{
	public string id;
	public string name;
	public FighterTypes type;
	public Rarity rarity = Rarity.R1;
	public string visualPrefab;
	public int metaLevel;
	public float normalizedHealth = 1f;

	public int GetMetaLevel()
	{
		return metaLevel;
	}

	public void SetFighterName(string _name)
	{
		name = _name;
	}
}
