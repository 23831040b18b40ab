/*
 * Holds an ornament's level and source prefab, with an id made from the prefab name, an underscore
 * and a new GUID.
 */
using UnityEngine;
using System;

public class OrnamentData
{
	public int level;
	public string originalPrefab;
	public string id;

	public OrnamentData() { }

	public OrnamentData(int _level, string _originalPrefab)
	{
		level = _level;
		originalPrefab = _originalPrefab;
		id = string.Format("{0}_{1}", _originalPrefab, Guid.NewGuid().ToString());
	}
}
