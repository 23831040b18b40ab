/*
 * Keeps the player's orb counts, one per colour and size key such as "GREEN_SMALL", in two
 * parallel dictionaries: plain ints and ScrambledInt values. Every Add and Substract updates both,
 * and GameFSM.useScrambledData picks which one reads and checks use. Load through Initialize or
 * OverwriteResources, which take GameData's orbs first and then adopt its scrambled dictionary,
 * filling gaps from the plain counts. Static helpers turn between keys, enums and localized names,
 * and listeners learn of each change through OnOrbsModified.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A colour, size and amount bundle that converts to the manager's string key for Add, Substract
/// and HasEnoughOrbs.
/// </summary>
[Serializable]
public class OrbCollection
{
	public OrbManager.OrbColor orbColor;
	public OrbManager.OrbSize orbSize;
	public int quantity;

	public OrbCollection(OrbManager.OrbColor _color, OrbManager.OrbSize _size, int _quantity)
	{
		orbColor = _color;
		orbSize = _size;
		quantity = _quantity;
	}

	public string GetKey()
	{
		return OrbManager.GetKey(orbColor, orbSize);
	}
}

/// <summary>
/// Manages the Orbs the player collects while playing the game.
/// </summary>
public class OrbManager : MonoBehaviour
{
	public enum OrbColor
	{
		GREEN,
		ORANGE,
		BLUE,
		PINK,
		NONE
	}

	public enum OrbSize
	{
		SMALL,
		MEDIUM,
		BIG,
		NONE
	}

	/// <summary>
	/// The third argument carries the amount added or removed, not the new total.
	/// </summary>
	public delegate void OrbModifyHandler(string _resource, int _oldQuantity, int _newQuantity, Transform _source);
	public event OrbModifyHandler OnOrbsModified;

	public AudioClip orbSound;		// Sound that is played everytime a player earns an orb.

	public OrbsDefinition orbsDefinition;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the manager wakes and after it
	/// is destroyed.
	/// </summary>
	public static OrbManager Instance
	{
		private set;
		get;
	}

	public bool Initialized
	{
		private set;
		get;
	}

	/// <summary>
	/// Plain counts; writes always mirror into scrambledData.
	/// </summary>
	private Dictionary<string, int> quantities = new Dictionary<string, int>();
	private Dictionary<string, ScrambledInt> scrambledData = new Dictionary<string, ScrambledInt>();

	protected virtual void Awake()
	{
		Instance = this;
	}

	protected virtual void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// For example BLUE and MEDIUM give "BLUE_MEDIUM", the format GetOrbColor and GetOrbSize split
	/// back apart on '_'.
	/// </summary>
	public static string GetKey(OrbColor _color, OrbSize _size)
	{
		return string.Format("{0}_{1}", _color.ToString(), _size.ToString());
	}

	public static OrbColor GetOrbColor(string _orb)
	{
		string[] split = _orb.Split('_');
		string color = split[0];
		// Enum.Parse throws if the text before the underscore is not an OrbColor name.
		return (OrbColor)Enum.Parse(typeof(OrbColor), color);
	}

	public static OrbSize GetOrbSize(string _orb)
	{
		string[] split = _orb.Split('_');
		string size = split[1];
		return (OrbSize)Enum.Parse(typeof(OrbSize), size);
	}

	public static string GetLocalizedColor(OrbColor _color)
	{
		string key = _color.ToString();

		switch (_color)
		{
			case OrbColor.BLUE:
				key = "SCULPTOR_STATUE_MAIA";
				break;
			case OrbColor.GREEN:
				key = "SCULPTOR_STATUE_VULCAN";
				break;
			case OrbColor.ORANGE:
				key = "SCULPTOR_STATUE_MARS";
				break;
			case OrbColor.PINK:
				key = "SCULPTOR_STATUE_JUNO";
				break;
		}

		return RebornLocalization.Get(key);
	}

	public static string GetLoclaizedSize(OrbSize _size)
	{
		string key = _size.ToString();

		switch (_size)
		{
			case OrbManager.OrbSize.BIG:
				key = "SCULPTOR_STATUE_SMALL"; // Switch between small and big because the sizes are inverted.
				break;
			case OrbManager.OrbSize.MEDIUM:
				key = "SCULPTOR_STATUE_MEDIUM";
				break;
			case OrbManager.OrbSize.SMALL:
				key = "SCULPTOR_STATUE_BIG"; // Switch between small and big because the sizes are inverted.
				break;
		}

		return RebornLocalization.Get(key);
	}

	public static string GetLoclaizedDescription(OrbColor _color, bool _short)
	{
		string key = _color.ToString();

		switch (_color)
		{
			case OrbColor.BLUE:
				key = _short ? "SCULPTOR_STATUE_BLUE_DESCRIPTION_SHORT" : "SCULPTOR_STATUE_BLUE_DESCRIPTION_LONG";
				break;
			case OrbColor.GREEN:
				key = _short ? "SCULPTOR_STATUE_GREEN_DESCRIPTION_SHORT" : "SCULPTOR_STATUE_GREEN_DESCRIPTION_LONG";
				break;
			case OrbColor.ORANGE:
				key = _short ? "SCULPTOR_STATUE_ORANGE_DESCRIPTION_SHORT" : "SCULPTOR_STATUE_ORANGE_DESCRIPTION_LONG";
				break;
			case OrbColor.PINK:
				key = _short ? "SCULPTOR_STATUE_PINK_DESCRIPTION_SHORT" : "SCULPTOR_STATUE_PINK_DESCRIPTION_LONG";
				break;
		}

		return RebornLocalization.Get(key);
	}

	#region Public Functions

	public void Initialize(GameData _gameData)
	{
		// The plain counts load first so they can serve as the fallback for keys the saved
		// scrambled data lacks.
		Initialize(_gameData.orbs);
		OverwriteScrambledData(_gameData.scrambledOrbs, _gameData.orbs);
	}

	public void Initialize(Dictionary<string, int> _orbs)
	{
		if (Initialized == true)
		{
			return;
		}

		// An empty or null input keeps the current dictionary.
		quantities = _orbs == null || _orbs.Count <= 0 ? GetQuantities() : _orbs;

		// In case that the quantities list was null, create every single orb.
		if (GetQuantities() == null || GetQuantities().Count == 0)
		{
			quantities = new Dictionary<string, int>();

			// Both enums include NONE, so the loop makes 5 × 4 = 20 keys, "NONE_NONE" among them.
			string[] colors = Enum.GetNames(typeof(OrbManager.OrbColor));
			string[] sizes = Enum.GetNames(typeof(OrbManager.OrbSize));

			foreach (string c in colors)
			{
				foreach (string s in sizes)
				{
					string key = c + "_" + s;
					// Reads the store chosen by GameFSM.useScrambledData; the plain store was just
					// emptied, so without scrambled data every key starts at 0.
					int quantity = GetOrbQuantity(key);

					if (GetQuantities().ContainsKey(key) == true)
					{
						GetQuantities()[key] += quantity;
					}
					else
					{
						GetQuantities().Add(key, quantity);
					}
				}
			}

			Initialized = true;
		}
	}

	public void OverwriteResources(GameData _gameData)
	{
		OverwriteResources(_gameData.orbs);
		OverwriteScrambledData(_gameData.scrambledOrbs, _gameData.orbs);
	}

	/// <summary>
	/// Both copies are cleared and rebuilt through Add, so they end equal.
	/// </summary>
	public void OverwriteResources(Dictionary<string, int> _orbs)
	{
		// Clearing both first means keys absent from _orbs are gone afterwards rather than kept
		// from before.
		quantities.Clear();
		scrambledData.Clear();

		foreach (KeyValuePair<string, int> orb in _orbs)
		{
			Add(orb.Key, orb.Value);
		}
	}

	public void OverwriteScrambledData(Dictionary<string, ScrambledInt> _data, Dictionary<string, int> _fallback)
	{
		foreach (string key in _fallback.Keys)
		{
			if (_data.ContainsKey(key) == false)
			{
				// This writes into the caller's dictionary, which is then kept by reference, so
				// later changes here show up in the GameData copy too.
				_data[key] = new ScrambledInt(_fallback[key]);
			}
		}

		scrambledData = _data;
	}

	private Dictionary<string, int> GetQuantities()
	{
		return quantities;
	}
		
	public void ResetAll()
	{
		GetQuantities().Clear();
		scrambledData.Clear();
		Initialized = false;
	}

	public Sprite GetSprite(OrbColor _color, OrbSize _size)
	{
		return orbsDefinition.GetSprite(_color, _size);
	}

	public Color GetColor(OrbColor _color)
	{
		return orbsDefinition.GetRgbColor(_color, OrbSize.SMALL);
	}

	public void Add(OrbCollection _orb, Transform _source = null)
	{
		Add(_orb.GetKey(), _orb.quantity, _source);
	}

	public void Add(string _orb, int _quantity, Transform _source = null)
	{
		if (GetQuantities() == null) { return; }
		// Negative amounts are ignored; removing goes through Substract.
		if (_quantity < 0) { return; }

		int oldQuantity = 0;

		// Rise the current quantity of that resource.
		if (GetQuantities().ContainsKey(_orb) == true)
		{
			oldQuantity = GetQuantities()[_orb];
			GetQuantities()[_orb] += _quantity;
		}
		else
		{
			GetQuantities().Add(_orb, _quantity);
		}

		// Make sure the scrambled data has an entry for this orb.
		if (scrambledData.ContainsKey(_orb) == false)
		{
			// A new scrambled entry starts at the count before this call, so the Add below covers
			// the same amount the plain dictionary just received.
			int currentOrbs = oldQuantity;

			scrambledData.Add(_orb, new ScrambledInt(currentOrbs));
		}

		// Add that quantity to the scrambled data too.
		scrambledData[_orb].Add(_quantity);

		// Send the event to notify that this orb has been added.
		if (OnOrbsModified != null)
		{
			OnOrbsModified(_orb, oldQuantity, _quantity, _source);
		}
	}

	public void Substract(OrbCollection[] _resources, Transform _source = null)
	{
		foreach (OrbCollection orb in _resources)
		{
			Substract(orb.GetKey(), orb.quantity, _source);
		}
	}

	public void Substract(string _resource, int _quantity, Transform _source = null)
	{
		// A negative request is treated as its absolute value, so -4 removes 4.
		_quantity = Mathf.Abs(_quantity);

		// Retrieve the diff, this might return negative values in the substracting process.
		int diff = GetOrbDiff(_resource, _quantity);

		// GetOrbDiff returns -1 for an unknown key and a negative value when too few orbs are
		// held, so both cases leave every count unchanged.
		if (diff < 0){
            return;
        }
            
		int oldQuantity = GetQuantities()[_resource];
		GetQuantities()[_resource] -= _quantity;


		// Make sure the scrambled data has an entry for this orb.
		if (scrambledData.ContainsKey(_resource) == false)
		{
			int currentOrbs = oldQuantity;

			scrambledData.Add(_resource, new ScrambledInt(currentOrbs));
		}

		scrambledData[_resource].Subtract(_quantity);


		if (OnOrbsModified != null)
		{
			OnOrbsModified(_resource, oldQuantity, _quantity, _source);
		}
	}

	public int GetOrbQuantity(string _resource)
	{
		// Only the chosen store is consulted, with no fallback to the other, and a missing key
		// reads as 0.
		if (GameFSM.useScrambledData)
		{
			if (scrambledData != null && scrambledData.ContainsKey(_resource))
			{
				return scrambledData[_resource].GetUnsafeValue();
			}
		}
		else
		{
			if (GetQuantities() != null && GetQuantities().ContainsKey(_resource))
			{
				return GetQuantities()[_resource];
			}
		}

		return 0;
	}

	public int GetOrbQuantity(OrbColor _color, OrbSize _size)
	{
		string key = GetKey(_color, _size);
		return GetOrbQuantity(key);
	}

	public Dictionary<string, int> GetAllOrbs()
	{
		// Returns the live dictionary, so callers who edit it change the manager's counts
		// directly.
		return quantities;
	}

	public Dictionary<string, ScrambledInt> GetAllOrbsScrambled()
	{
		return scrambledData;
	}

	public OrbCollection GetOrb(string _key, int _value)
	{
		OrbColor color = OrbManager.GetOrbColor(_key);
		OrbSize size = OrbManager.GetOrbSize(_key);

		return new OrbCollection(color, size, _value);
	}

	public bool HasEnoughOrbs(OrbCollection[] _orbs)
	{
		foreach (OrbCollection orb in _orbs)
		{
			if (!HasEnoughOrbs(orb.GetKey(), orb.quantity))
			{
				return false;
			}
		}

		return true;
	}

	public bool HasEnoughOrbs(string _orb, int _quantity)
	{
		// For example 5 held and 3 needed gives 2, true; 7 needed gives -2, false.
		return GetOrbDiff(_orb, _quantity) >= 0;
	}

	public bool HasEnoughOrbs(OrbCollection _orb)
	{
		if (!HasEnoughOrbs(_orb.GetKey(), _orb.quantity))
		{
			return false;
		}

		return true;
	}

	public int GetOrbDiff(string _resource, int _quantity)
	{
		// A negative quantity yields int.MaxValue, so HasEnoughOrbs reports true for it.
		if (_quantity < 0) { return int.MaxValue; }

		// Stays -1 for a key not in the chosen store, so even a request for 0 of an unknown orb
		// counts as not enough.
		int diff = -1;

		if (GameFSM.useScrambledData)
		{
			if (scrambledData.ContainsKey(_resource))
			{
				diff = scrambledData[_resource].GetUnsafeValue() - _quantity;
			}
		}
		else
		{
			if (GetQuantities().ContainsKey(_resource))
			{
				diff = GetQuantities()[_resource] - _quantity;
			}
		}

		return diff;
	}

	#endregion
}
