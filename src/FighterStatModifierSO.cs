using System;
using UnityEngine;

/// <summary>
/// How an item changes a fighter's stat.
/// </summary>
public class FighterStatModifierSO : ScriptableObject
{
	/// <summary>
	/// A stat's value, growing with the item's forge level.
	/// </summary>
	[Serializable]
	public class SerializableFighterStatModifier
	{
		public float baseValue;
		public float valuePerLevel;

		public float GetValue(int _level)
		{
			return baseValue + valuePerLevel * _level;
		}
	}
}
