using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from the shipped table Resources/Localization; a key with no text
/// reads as itself.
/// </summary>
public static class RebornLocalization
{
	private static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			TextAsset table = Resources.Load<TextAsset>("Localization");
			texts = table != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(table.text) : new Dictionary<string, string>();
		}

		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
