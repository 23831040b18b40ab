using System;
using System.Collections.Generic;

/// <summary>
/// Applies the player's perks (kept in the save).
/// </summary>
public class PerksManager
{
	public static readonly PerksManager instance = new PerksManager();

	/// <summary>
	/// Runs _onPerk for each owned perk of a kind, or _onNone when there is none.
	/// </summary>
	public void PerkAction(PerkType _type, Action<PerkType, PerkData> _onPerk, Action _onNone)
	{
		List<PerkData> perks = GameFSM.gameData.perks.FindAll(_perk => _perk.type == _type);
		foreach (PerkData perk in perks)
			_onPerk(_type, perk);
		if (perks.Count == 0)
			_onNone();
	}
}
