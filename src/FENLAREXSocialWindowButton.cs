using UnityEngine;

/// <summary>
/// Script for a button of the social window.
/// </summary>
public class FENLAREXSocialWindowButton : MonoBehaviour
{

    public FENLAREXSocialWindowRow row;

    /// <summary>
    /// Return the url for this row.
    /// </summary>
    /// <returns></returns>
    public string GetUrl()
    {
        // The URL lives on the linked row, so several buttons can share one row.
        return row.GetUrl();
    }
}
