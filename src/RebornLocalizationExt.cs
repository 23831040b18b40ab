using System;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Fixes for localized texts shown in UI components.
/// </summary>
public static class RebornLocalizationExt
{
    /// <summary>
    /// A Text lays its characters out left to right, so a text in Arabic script is turned around to
    /// read right to left; other texts stay as they are.
    /// </summary>
    public static void ArabicFix(this Text _text)
    {
        if (_text.text.Any(_char => _char >= '\u0600' && _char <= '\u06FF'))
        {
            char[] chars = _text.text.ToCharArray();
            Array.Reverse(chars);
            _text.text = new string(chars);
        }
    }
}
