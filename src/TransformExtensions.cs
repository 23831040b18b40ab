using UnityEngine;

/// <summary>
/// Helpers on the scene's transforms.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// Puts the object and all that it holds on a layer (so a camera that draws that layer shows it).
    /// </summary>
    public static void MoveToLayer(this Transform _root, int _layer)
    {
        _root.gameObject.layer = _layer;
        foreach (Transform child in _root)
        {
            child.MoveToLayer(_layer);
        }
    }
}
