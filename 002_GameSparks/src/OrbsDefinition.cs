using UnityEngine;
using System;

/// <summary>
/// The look of every orb: sprite and colour by colour and size.
/// </summary>
public class OrbsDefinition : ScriptableObject
{
	[Serializable]
	public class OrbDefinition
	{
		public OrbManager.OrbColor color;
		public OrbManager.OrbSize size;
		public Sprite sprite;
		public Color rgbColor = Color.white;
	}

	public OrbDefinition[] orbs;

	private OrbDefinition GetDefinition(OrbManager.OrbColor _color, OrbManager.OrbSize _size)
	{
		return Array.Find(orbs, orb => orb.color == _color && orb.size == _size);
	}

	public Sprite GetSprite(OrbManager.OrbColor _color, OrbManager.OrbSize _size)
	{
		OrbDefinition definition = GetDefinition(_color, _size);
		return definition != null ? definition.sprite : null;
	}

	public Color GetRgbColor(OrbManager.OrbColor _color, OrbManager.OrbSize _size)
	{
		OrbDefinition definition = GetDefinition(_color, _size);
		return definition != null ? definition.rgbColor : Color.white;
	}
}
