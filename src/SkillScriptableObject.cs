using UnityEngine;

/// <summary>
/// A fighter's skill as a data asset; the asset's name is the skill's id, and its text key.
/// </summary>
public class SkillScriptableObject : ScriptableObject
{
	public Sprite spriteIcon;

	public string ID()
	{
		return name;
	}
}
