using System;
using System.Collections.Generic;
using System.Linq;
using Reborn.TaskManaging;
using UnityEngine;

/// <summary>
/// The city: made on entering the city state from the loaded save's buildings and gladiators (a new
/// player's from the start city), with the city's HUD. It answers for the buildings and gladiators,
/// hiring and the hire roster's refresh, and renews the roster when a residence's free refresh is
/// due.
/// </summary>
public class CityManager : MonoBehaviour
{
	public const string HQ_ID = "HQ";
	private const string CITY_DATA_PATH = "City/";

	public static CityManager Instance { get; private set; }

	public FSM Fsm { get; private set; }
	public FSM.FSMState idleState = new FSM.FSMState();
	public FSM.FSMState minigameState = new FSM.FSMState();

	public List<Building> availableBuildings = new List<Building>();
	public List<CityFighter> fighterEntities = new List<CityFighter>();

	/// <summary>
	/// The gold that refreshing the hire roster costs, and that hiring a gladiator costs, by HQ level.
	/// </summary>
	public int[] rosterRefreshGoldByHqLevel;
	public int[] hireGoldByHqLevel;
	public string[] fighterNames;

	public GameData CityData { get; private set; }

	private void Awake()
	{
		Instance = this;
		Fsm = FSM.CreateFSM(this);
		Fsm.AddFSMState(idleState, minigameState);
		Fsm.ChangeState(idleState);
		LoadValues(this, "CityManager");
	}

	private void OnEnable()
	{
		TaskManager<TaskTypes>.Instance.OnTaskComplete += HandleOnTaskComplete;
	}

	private void OnDisable()
	{
		if (TaskManager<TaskTypes>.Instance != null)
			TaskManager<TaskTypes>.Instance.OnTaskComplete -= HandleOnTaskComplete;
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	/// <summary>
	/// Builds the city of a save with its HUD, whose windows hold what the HUD's prefab does.
	/// </summary>
	public static CityManager Create(GameData _data)
	{
		CityManager city = new GameObject("City").AddComponent<CityManager>();
		city.Build(_data);
		GameObject renderCamera = new GameObject(ObjectRenderer.CAMERA_TAG);
		renderCamera.tag = ObjectRenderer.CAMERA_TAG;
		renderCamera.AddComponent<ObjectRenderer>();
		GameObject hud = new GameObject("CityHud");
		hud.SetActive(false);
		LoadValues(hud.AddComponent<CityHud>(), "CityHud");
		hud.SetActive(true);
		return city;
	}

	/// <summary>
	/// A component's values as its prefab sets them, from the city's data files.
	/// </summary>
	public static void LoadValues(object _target, string _name)
	{
		TextAsset values = Resources.Load<TextAsset>(CITY_DATA_PATH + _name);
		if (values != null)
			JsonUtility.FromJsonOverwrite(values.text, _target);
	}

	private void Build(GameData _data)
	{
		CityData = _data;
		if (_data.buildings.Count == 0)
			LoadValues(_data, "StartCity");
		foreach (BuildingData building in _data.buildings)
			AddBuilding(building);
		foreach (FighterData fighter in _data.fighters)
			AddFighter(fighter);
		foreach (GladiatorResidence residence in GetEntitiesOfType<GladiatorResidence>())
		{
			if (TaskManager<TaskTypes>.Instance.GetFirstActiveTask(residence, TaskTypes.HIRING) == null)
				residence.ForceRenovateFightersRoster();
		}
		Debug.Log("City: " + availableBuildings.Count + " buildings, " + fighterEntities.Count + " gladiators");
	}

	public Building AddBuilding(BuildingData _data)
	{
		GameObject go = new GameObject(_data.id);
		go.SetActive(false);
		go.transform.SetParent(transform, false);
		Building building = (Building)go.AddComponent(Type.GetType(_data.type));
		if (building is GladiatorResidence)
			go.AddComponent<HiringGladiatorsEntity>();
		LoadValues(building, _data.type);
		building.InitializeBuilding(_data);
		availableBuildings.Add(building);
		go.SetActive(true);
		return building;
	}

	public CityFighter AddFighter(FighterData _data)
	{
		GameObject go = FighterManager.Instance.InstantiateFighter(_data, true, transform, new FIGHTER_PREFABS[] { FIGHTER_PREFABS.CITY });
		return go.GetComponent<CityFighter>();
	}

	public Building GetBuilding(string _id)
	{
		return availableBuildings.Find(_building => _building.GetId() == _id);
	}

	public List<T> GetEntitiesOfType<T>()
	{
		return availableBuildings.OfType<T>().ToList();
	}

	public List<CityFighter> GetAllFighters()
	{
		return new List<CityFighter>(fighterEntities);
	}

	public static int GetHqLevel()
	{
		return GameFSM.gameData.GetHqLevel();
	}

	public int GetMaxHqLevel()
	{
		return GetBuilding(HQ_ID).buildTaskProperty.levels.Length;
	}

	/// <summary>
	/// Why no gladiator can be hired now (a text key), or null: the residences' places are all taken.
	/// </summary>
	public string CanHireFighter()
	{
		int places = GetEntitiesOfType<GladiatorResidence>().Sum(_residence => _residence.GetMaxGladiatorsAllowed());
		int gladiators = CityData.fighters.Count(_fighter => _fighter.type != FighterTypes.HERO);
		return gladiators < places ? null : "NO_SPACE_FOR_MORE_GLADIATORS";
	}

	public FENLAREXResourcesCollection[] GetCostToRefreshFightersRoster()
	{
		return new[] { new FENLAREXResourcesCollection(ResourceTypes.GOLD, rosterRefreshGoldByHqLevel[GetHqLevel() - 1]) };
	}

	public FENLAREXResourcesCollection GetCostToHireFighter()
	{
		return new FENLAREXResourcesCollection(ResourceTypes.GOLD, hireGoldByHqLevel[GetHqLevel() - 1]);
	}

	/// <summary>
	/// A gladiator of the roster joins the city for its price; false when there is no place for it or
	/// the gold is missing.
	/// </summary>
	public bool HireFighter(FighterData _fighter)
	{
		if (CanHireFighter() != null || !FENLAREXResourcesManager.Instance.TrySubstract(GetCostToHireFighter()))
			return false;
		CityData.fightersToHire.Remove(_fighter);
		CityData.fighters.Add(_fighter);
		AddFighter(_fighter);
		return true;
	}

	/// <summary>
	/// New gladiators for the hire roster: a class and a name drawn at random, at the meta level the
	/// HQ level allows.
	/// </summary>
	public List<FighterData> CreateFightersToHire(int _count)
	{
		List<FighterData> roster = new List<FighterData>();
		for (int i = 0; i < _count; i++)
		{
			roster.Add(new FighterData
			{
				id = Guid.NewGuid().ToString("N"),
				name = fighterNames[UnityEngine.Random.Range(0, fighterNames.Length)],
				type = (FighterTypes)UnityEngine.Random.Range((int)FighterTypes.SWORD_SHIELD, (int)FighterTypes.HERO),
				metaLevel = GetHqLevel() - 1,
			});
		}
		return roster;
	}

	private void HandleOnTaskComplete(Task<TaskTypes> _task)
	{
		GladiatorResidence residence = _task.GetSource() as GladiatorResidence;
		if (_task.type == TaskTypes.HIRING && residence != null)
			residence.ForceRenovateFightersRoster();
	}
}
