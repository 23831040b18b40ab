using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the consumables' prefabs and makes their models.
/// </summary>
public class FENLAREXConsumableItemManager : MonoBehaviour
{
    public static FENLAREXConsumableItemManager Instance { get; private set; }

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

    /// <summary>
    /// The prefab's part of the given kind; null if the prefab is missing or of another kind.
    /// </summary>
    public T GetConsumablePrefab<T>(string _path) where T : ConsumableItemPrefab
    {
        GameObject prefab = Resources.Load<GameObject>(_path);
        return prefab == null ? null : prefab.GetComponent<T>();
    }

    /// <summary>
    /// Makes the consumable's model, on the next frame unless told to make it now, and hands it on
    /// (null if its prefab is missing). An empty name leaves the model its prefab's.
    /// </summary>
    public Coroutine CreateItemAsync(ConsumableItemData _data, Action<ConsumableItem> _callback, bool _waitFrame = true, string _name = "")
    {
        return StartCoroutine(CreateItem(_data, _callback, _waitFrame, _name));
    }

    private IEnumerator CreateItem(ConsumableItemData _data, Action<ConsumableItem> _callback, bool _waitFrame, string _name)
    {
        if (_waitFrame)
        {
            yield return null;
        }
        ConsumableItemPrefab prefab = GetConsumablePrefab<ConsumableItemPrefab>(_data.objPath);
        ConsumableItem item = null;
        if (prefab != null)
        {
            GameObject model = Instantiate(prefab.gameObject);
            if (!string.IsNullOrEmpty(_name))
            {
                model.name = _name;
            }
            item = model.AddComponent<ConsumableItem>();
            item.itemPrefab = model.GetComponent<ConsumableItemPrefab>();
        }
        _callback(item);
    }
}
