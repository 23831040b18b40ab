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

    public FENLAREXResourceOption[] resourceOptions;

    private void Awake()
    {
        Instance = this;
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("ResourceOptions").text, this);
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

    public int GetResource(ResourceTypes _type)
    {
        int quantity;
        GameFSM.gameData.resources.TryGetValue(_type.ToString(), out quantity);
        return quantity;
    }

    /// <summary>
    /// Adds (or with a negative quantity takes) a resource and tells the listeners unless told not to.
    /// </summary>
    public bool TryAdd(ResourceTypes _type, int _quantity, Transform _source = null, bool _notify = true)
    {
        int old = GetResource(_type);
        GameFSM.gameData.resources[_type.ToString()] = old + _quantity;
        GameFSM.gameData.SetIsModified(true);
        if (_notify && OnResourcesModified != null)
        {
            OnResourcesModified(_type, old, old + _quantity, _source);
        }
        return true;
    }

    /// <summary>
    /// Takes all the costs, or none when one of them is not covered.
    /// </summary>
    public bool TrySubstract(FENLAREXResourcesCollection[] _costs, Transform _source = null)
    {
        if (!ResourcesCollection<ResourceTypes>.AllPositives(GetResourcesDiff(_costs)))
        {
            return false;
        }
        foreach (FENLAREXResourcesCollection cost in _costs)
        {
            TryAdd(cost.type, -cost.quantity, _source);
        }
        return true;
    }

    public bool TrySubstract(FENLAREXResourcesCollection _cost, Transform _source = null)
    {
        return TrySubstract(new[] { _cost }, _source);
    }

    /// <summary>
    /// What is owned minus the cost: negative where the cost is not covered.
    /// </summary>
    public ResourcesCollection<ResourceTypes> GetResourcesDiff(FENLAREXResourcesCollection _cost)
    {
        return new FENLAREXResourcesCollection(_cost.type, GetResource(_cost.type) - _cost.quantity);
    }

    public ResourcesCollection<ResourceTypes>[] GetResourcesDiff(FENLAREXResourcesCollection[] _costs)
    {
        return System.Array.ConvertAll(_costs, _cost => GetResourcesDiff(_cost));
    }

    public FENLAREXResourceOption GetResourceOption(ResourceTypes _type)
    {
        return System.Array.Find(resourceOptions, _option => _option.type == _type);
    }

    public FENLAREXResourceOption GetResourceIcon(ResourceTypes _type)
    {
        return GetResourceOption(_type);
    }

    /// <summary>
    /// The hard coins a quantity of a resource is worth, rounded up.
    /// </summary>
    public int ConvertToHardCoin(ResourceTypes _type, int _quantity)
    {
        return Mathf.CeilToInt(_quantity * GetResourceOption(_type).hardCoinValue);
    }

    public int ConvertToHardCoin(ResourcesCollection<ResourceTypes>[] _collections)
    {
        int total = 0;
        foreach (ResourcesCollection<ResourceTypes> collection in _collections)
        {
            total += ConvertToHardCoin(collection.type, collection.quantity);
        }
        return total;
    }
}
