using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's resources. They are kept in the game state (GameFSM.gameData), plain, so the safe and
/// the plain reads give the same.
/// </summary>
public class FENLAREXResourcesManager : MonoBehaviour
{
    public delegate void ResourceModifyHandler(ResourceTypes _resource, int _oldQuantity, int _newQuantity, Transform _source);
    public event ResourceModifyHandler OnResourcesModified;

    public static FENLAREXResourcesManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public Dictionary<string, int> GetAllResources(bool _safe)
    {
        return GameFSM.gameData.resources;
    }
}
