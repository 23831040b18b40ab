using System;
using UnityEngine;

/// <summary>
/// The settings of one resource: its icon, the capacity a player starts with and its worth in hard
/// coins.
/// </summary>
[Serializable]
public class FENLAREXResourceOption
{
	public ResourceTypes type;
	public int initialCapacity;
	public float hardCoinValue;
	public Sprite sprite;
}
