using UnityEngine.UI;

/// <summary>
/// The game's text component.
/// </summary>
public class RebornText : Text
{
}
