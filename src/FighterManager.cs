using System;
using System.Collections;
using System.Collections.Generic;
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
        fighterTypeUnlockTable = Resources.Load<FighterTypeUnlockSO>(FIGHTER_TYPE_UNLOCK_PATH);
        statueTypesAvailables = new List<StatueSO>(Resources.LoadAll<StatueSO>(STATUES_PATH));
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

    // The statues: the kinds on offer, and the gladiators that they give.
    public const int FIGHTER_NAME_MAX_LENGH = 16;
    private const string FIGHTER_TYPE_UNLOCK_PATH = "Fighters/FighterTypeUnlock";
    private const string STATUES_PATH = "Statues/Inventory";
    private const string CLASS_ICONS_PATH = "Fighters/ClassIcons/";

    public List<StatueSO> statueTypesAvailables = new List<StatueSO>();

    public Sprite GetClassSprite(FighterTypes _type)
    {
        return Resources.Load<Sprite>(CLASS_ICONS_PATH + _type);
    }

    /// <summary>
    /// A new gladiator from a statue: of the statue's class group, or of any group that the HQ level
    /// has unlocked, with one of the group's looks, of a rarity in the statue's range, named and
    /// levelled as the hire roster's are; _random draws (a new one when null).
    /// </summary>
    public FighterData GetRandomStatueFighter(StatueSO _statue, int _hqLevel, System.Random _random = null)
    {
        System.Random random = _random ?? new System.Random();
        FighterTypeUnlockSO.UnlockGroupSerializableContent group = _statue.GetUnlockGroupContent(_hqLevel);
        if (group == null)
        {
            FighterTypeUnlockSO.UnlockGroupSerializableContent[] unlocked = Array.FindAll(fighterTypeUnlockTable.GetUnlocksGroups(), _group => _group.hqLevel <= _hqLevel);
            group = unlocked[random.Next(unlocked.Length)];
        }
        FighterTypeUnlockSO.SerializableContent[] looks = Array.FindAll(fighterTypeUnlockTable.fighters, _look => _look.unlockGroup == group.unlockGroup);

        FighterData fighter = new FighterData();
        fighter.id = Guid.NewGuid().ToString("N");
        fighter.type = group.fighterType;
        fighter.rarity = (Rarity)random.Next((int)_statue.minRarity, (int)_statue.maxRarity + 1);
        fighter.visualPrefab = looks[random.Next(looks.Length)].fighterPrefab;
        fighter.name = CityManager.Instance.fighterNames[random.Next(CityManager.Instance.fighterNames.Length)];
        fighter.metaLevel = _hqLevel - 1;
        return fighter;
    }

    private const string FIGHTER_CLASSES_PATH = "Fighters/Classes/";

    public FighterClass GetFighterClass(FighterTypes _type)
    {
        return Resources.Load<FighterClass>(FIGHTER_CLASSES_PATH + _type);
    }

    /// <summary>
    /// Makes the fighter object at the next frame, as loading its parts takes (inactive when asked),
    /// and hands it to the callback; the request's id names it.
    /// </summary>
    public void InstantiateAsyncFighter(string _requestId, FighterData _data, bool _inCity, bool _inactive, Action<GameObject, FighterData> _callback, Transform _parent, FIGHTER_PREFABS[] _prefabs)
    {
        StartCoroutine(InstantiateFighterNextFrame(_requestId, _data, _inCity, _inactive, _callback, _parent, _prefabs));
    }

    private IEnumerator InstantiateFighterNextFrame(string _requestId, FighterData _data, bool _inCity, bool _inactive, Action<GameObject, FighterData> _callback, Transform _parent, FIGHTER_PREFABS[] _prefabs)
    {
        yield return null;
        GameObject fighter = InstantiateFighter(_data, _inCity, _parent, _prefabs);
        fighter.name = _requestId;
        fighter.SetActive(!_inactive);
        _callback(fighter, _data);
    }
}
