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

	/// <summary>
	/// The orb's name as the player reads it: its colour's name and its size's.
	/// </summary>
	public string GetLocalizedName(OrbManager.OrbColor _color, OrbManager.OrbSize _size)
	{
		return OrbManager.GetLocalizedColor(_color) + " " + OrbManager.GetLoclaizedSize(_size);
	}

	/// <summary>
	/// The orb's picture from the downloaded orb pack, by its "COLOR_SIZE" key; null when the pack
	/// lacks it.
	/// </summary>
	public Texture2D LoadPackTexture(OrbManager.OrbColor _color, OrbManager.OrbSize _size)
	{
		return Resources.Load<Texture2D>(ORB_PACK_PATH + OrbManager.GetKey(_color, _size));
	}

	private const string ORB_PACK_PATH = "Orbs/";
}
