using UnityEngine;

/// <summary>
/// One social link of the social window: the address that its buttons open.
/// </summary>
public class FENLAREXSocialWindowRow : MonoBehaviour
{
    [SerializeField]
    private string url;

    public string GetUrl()
    {
        return url;
    }
}
