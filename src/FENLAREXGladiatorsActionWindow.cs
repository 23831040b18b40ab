using System;
using UnityEngine;

/// <summary>
/// Base of the windows where a building does something with gladiators.
/// </summary>
public class FENLAREXGladiatorsActionWindow : FENLAREXWindow
{
	public Building myBuilding;

	public CityFighter[] SortGladiatorCollection(CityFighter[] _fighters, SORTING _sorting)
	{
		CityFighter[] sorted = (CityFighter[])_fighters.Clone();
		Array.Sort(sorted, (_a, _b) => string.CompareOrdinal(_a.GetGladiatorName(), _b.GetGladiatorName()));
		return sorted;
	}
}
