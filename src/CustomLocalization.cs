using UnityEngine.UI;

/// <summary>
/// A text shown in the player's language: it holds the key of its text and shows the text for it.
/// </summary>
public class CustomLocalization : Text
{
	public string key;

	public void SetKey(string _key)
	{
		key = _key;
		text = RebornLocalization.Get(_key);
	}
}
