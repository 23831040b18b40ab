using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapons that a class's boost bundles can give, by their resource paths.
/// </summary>
public class AutoWeaponLootTable : MonoBehaviour
{
	public List<string> weaponPaths = new List<string>();
}
