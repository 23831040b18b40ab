using System.Collections.Generic;
using Reborn.TaskManaging;
using UnityEngine;

/// <summary>
/// A building of the city, made from its saved data (id, kind, level). Statues next to it and the
/// clan's donations give it bonuses.
/// </summary>
public class Building : AbstractEntity
{
	public FENLAREXTaskProperty buildTaskProperty;

	public BuildingData BuildingData { get; set; }

	// The building's model, under which its parts are found, and the sound it plays when it unlocks.
	public Transform meshTransform;
	public AudioClip unlockBuildingSound;

	private BonusData.Group bonusGroup = new BonusData.Group();
	private Dictionary<SculptorStatue, BonusData> statueBonuses = new Dictionary<SculptorStatue, BonusData>();

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void InitializeBuilding(BuildingData _buildingData)
	{
		BuildingData = _buildingData;
	}

	public override string GetId()
	{
		return BuildingData != null ? BuildingData.id : null;
	}

	public int GetLevel()
	{
		return BuildingData.level;
	}

	/// <summary>
	/// Takes a statue's bonus; false when that statue already gives one of its kind.
	/// </summary>
	public virtual bool RegisterBonus(SculptorStatue _statue)
	{
		BonusData bonus = new BonusData(_statue.GetId(), _statue.bonusType, 0);
		bonus.RefreshValue(_statue);
		bool isNew = bonusGroup.RegisterBonus(bonus);
		if (isNew)
			statueBonuses[_statue] = bonus;
		return isNew;
	}

	public virtual void ClearBonus(SculptorStatue _statue)
	{
		BonusData bonus;
		if (statueBonuses.TryGetValue(_statue, out bonus))
		{
			bonusGroup.RemoveBonus(bonus);
			statueBonuses.Remove(_statue);
		}
	}

	/// <summary>
	/// Reads the statues' bonuses again (their level may have changed).
	/// </summary>
	public virtual void RefreshActions()
	{
		foreach (KeyValuePair<SculptorStatue, BonusData> bonus in statueBonuses)
			bonus.Value.RefreshValue(bonus.Key);
	}

	/// <summary>
	/// The factor that the bonuses of a kind make together, from the statues and, unless
	/// _statuesOnly, the clan donations still running: with _reduction each shortens (0.2 leaves 0.8),
	/// else each adds (0.2 makes 1.2). Without any bonus the factor is 1 and the answer false.
	/// </summary>
	public bool GetBonus(BonusTypes _bonusType, bool _reduction, bool _statuesOnly, out float _total)
	{
		List<float> values = new List<float>();
		foreach (BonusData bonus in statueBonuses.Values)
		{
			if (bonus.bonusType == _bonusType)
				values.Add(bonus.cachedValue);
		}
		if (!_statuesOnly)
		{
			foreach (BonusData bonus in GameFSM.gameData.clanDonationsBonuses)
			{
				if (bonus.bonusType == _bonusType && bonus.expirationDate > TimeManager.Instance.GetServerTime())
					values.Add(bonus.cachedValue);
			}
		}
		_total = 1f;
		foreach (float value in values)
			_total *= _reduction ? 1f - value : 1f + value;
		return values.Count > 0;
	}
}
