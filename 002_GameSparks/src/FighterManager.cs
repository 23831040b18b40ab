using UnityEngine;

/// <summary>
/// Keeps the fighters' tables.
/// </summary>
public class FighterManager : MonoBehaviour
{
    public static FighterManager Instance { get; private set; }

    // A gladiator's meta level counts its rank: each rank spans this many levels, and a player's
    // gladiators reach this many ranks (levels 0 to GetMaxMetalevel()).
    public const int LEVELS_PER_RANK = 10;
    public const int MAX_RANKS_PLAYER = 5;

    public static int GetMaxMetalevel()
    {
        return LEVELS_PER_RANK * MAX_RANKS_PLAYER - 1;
    }

    public FighterTypeUnlockSO fighterTypeUnlockTable;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// A fighter object with the parts asked for (its city behaviour); with _inCity it is one of the
    /// city's gladiators.
    /// </summary>
    public GameObject InstantiateFighter(FighterData _data, bool _inCity, Transform _parent, FIGHTER_PREFABS[] _prefabs)
    {
        GameObject go = new GameObject(_data.name);
        go.SetActive(false);
        go.transform.SetParent(_parent, false);
        if (System.Array.IndexOf(_prefabs, FIGHTER_PREFABS.CITY) >= 0)
        {
            CityFighter fighter = go.AddComponent<CityFighter>();
            fighter.Data = _data;
            if (_inCity)
                CityManager.Instance.fighterEntities.Add(fighter);
        }
        go.SetActive(true);
        return go;
    }
}
