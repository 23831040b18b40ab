using System;
using System.Collections;
using System.Collections.Generic;
using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's start and its top state machine. It lives on the boot scene's first object, survives
/// scene loads, runs the start-up sequence and then moves between the city, the world map and
/// combat, each its own scene.
/// </summary>
public class GameFSM : MonoBehaviour
{
    public enum GameStates
    {
        None,
        City,
        WorldMap,
        Combat,
    }

    public const string CITY_SCENE = "City";
    public const string WORLD_MAP_SCENE = "WorldMap";
    public const string COMBAT_SCENE = "Combat";

    public const string GAME_DATA_FILE = "GameData";
    public const string USER_SAVE_GAME_FILE = "UserSaveGame";
    public const string TASK_SAVE_GAME_FILE = "TaskManager";

    public static GameFSM Instance { get; private set; }

    public static GameData gameData;
    public static UserSaveGame userSaveGame;
    public static OnlineTaskManagerData TaskSaveGame;
    public static LiveData liveData;
    public static bool useScrambledData = true;

    /// <summary>
    /// How the local saves are written.
    /// </summary>
    public ConversionMode writeMode = ConversionMode.CompressedAndEncrypted;

    /// <summary>
    /// Raised when a scene state is left, before the next scene loads.
    /// </summary>
    public static event Action SceneExit;

    /// <summary>
    /// Raised once the start-up has logged in.
    /// </summary>
    public static event Action OnOnlineInitialized;

    [NonSerialized]
    public FSM fsm;

    public LoadingState loadingState = new LoadingState();
    public SceneState cityState = new SceneState(CITY_SCENE);
    public SceneState mapState = new SceneState(WORLD_MAP_SCENE);
    public SceneState combatState = new SceneState(COMBAT_SCENE);

    public bool IsInitializationDone { get; private set; }

    /// <summary>
    /// True while the start-up goes online (login, clan); the cloud backup waits meanwhile.
    /// </summary>
    public bool OnlineInitBoostrapRunning { get; private set; }

    private Dictionary<Type, Action> pendingSaves = new Dictionary<Type, Action>();

    /// <summary>
    /// Whether the tutorial runs; without it the tutorials count as completed.
    /// </summary>
    public bool enableTutorial = true;

    public GameVarsDataDownloader gameVarsDownloader;

    /// <summary>
    /// The game's remote variables: the downloaded ones once they have come, else the defaults.
    /// </summary>
    public GameVarsData GameVars { get { return gameVarsDownloader.GetFile(0); } }

    [Serializable]
    public class LoadingState : FSM.FSMState
    {
    }

    [Serializable]
    public class SceneState : FSM.FSMState
    {
        public string sceneName;

        public SceneState(string _sceneName)
        {
            sceneName = _sceneName;
        }

        public override void Enter(Hashtable _parameters)
        {
            base.Enter(_parameters);
            Debug.Log("GameFSM: entering " + sceneName);
            SceneManager.LoadScene(sceneName);
            if (sceneName == CITY_SCENE)
            {
                CityManager.Create(gameData);
            }
        }

        public override void Exit(FSM.FSMState _nextState)
        {
            base.Exit(_nextState);
            if (SceneExit != null)
            {
                SceneExit();
            }
        }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        fsm = FSM.CreateFSM(this);
        fsm.AddFSMState(loadingState, cityState, mapState, combatState);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    private IEnumerator Start()
    {
        fsm.ChangeState(loadingState);
        Debug.Log("GameFSM: start-up");
        yield return StartCoroutine(Initialize());
        IsInitializationDone = true;
        Debug.Log("GameFSM: start-up done");
        fsm.ChangeState(cityState);
    }

    /// <summary>
    /// The start-up sequence: the player's data, then the managers, then going online.
    /// </summary>
    private IEnumerator Initialize()
    {
        userSaveGame = SaveGame<UserSaveGame>.Load(USER_SAVE_GAME_FILE, writeMode, true);
        gameData = SaveGame<GameData>.Load(GAME_DATA_FILE, writeMode, true);
        TaskSaveGame = SaveGame<OnlineTaskManagerData>.Load(TASK_SAVE_GAME_FILE, writeMode, true);
        gameObject.AddComponent<TaskManager<TaskTypes>>().Initialize(TaskSaveGame.tasks);
        gameObject.AddComponent<FighterManager>();
        AddWithPrefabValues<OrbManager>(gameObject).Initialize(gameData);
        gameObject.AddComponent<SaveGameManager>().SaveGame();
        gameObject.AddComponent<FENLAREXOnlineManager>();
        gameObject.AddComponent<OnlineSaveManager>().Initialize();
        gameObject.AddComponent<ClanChestChallengeController>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<FENLAREXConsumableItemManager>();
        gameObject.AddComponent<RecordVideoManager>();
        InitializeShop();
        gameVarsDownloader = gameObject.AddComponent<GameVarsDataDownloader>();
        gameVarsDownloader.fileBundles = new FileBundle[] { new FileBundle { fileName = "GameVars", defaultFile = Resources.Load<TextAsset>("GameVars") } };
        gameObject.AddComponent<LiveEventManager>();
        OnlineInitBoostrapRunning = true;
        bool online = false;
        bool loginAnswered = false;
        FENLAREXOnlineManager.Instance.Login(_success =>
        {
            online = _success;
            loginAnswered = true;
        });
        yield return new WaitUntil(() => loginAnswered);
        if (online)
        {
            Clan.GetMyClan(_success =>
            {
                if (_success)
                {
                    ClanChestChallengeController.Instance.Initialize();
                }
            }, true);
            gameVarsDownloader.Download(null);
            LiveEventManager.Instance.Initialize(null);
            if (OnOnlineInitialized != null)
            {
                OnOnlineInitialized();
            }
            ShopOffersManager.Instance.Initialize();
            ShopOffersManager.Instance.DownloadAtributionGift(null);
        }
        OnlineInitBoostrapRunning = false;
        yield return null;
    }

    /// <summary>
    /// Writes the account data to its local save; with _withGameData the game state and the task
    /// manager's save too (after a cloud backup they hold the new upload ids).
    /// </summary>
    public void SaveUserLocalData(bool _withGameData)
    {
        if (_withGameData)
        {
            SaveGameManager.Instance.SaveGame();
        }
        else
        {
            SaveGame<UserSaveGame>.Save(USER_SAVE_GAME_FILE, userSaveGame, writeMode);
        }
    }

    /// <summary>
    /// Runs a save job at the next frame, off the caller's; a newer job for the same type replaces one
    /// still waiting, as it holds the newer state.
    /// </summary>
    public void SaveGameAsync(Type _type, Action _save)
    {
        if (pendingSaves.Count == 0)
        {
            StartCoroutine(RunPendingSaves());
        }
        pendingSaves[_type] = _save;
    }

    private IEnumerator RunPendingSaves()
    {
        yield return null;
        List<Action> saves = new List<Action>(pendingSaves.Values);
        pendingSaves.Clear();
        foreach (Action save in saves)
        {
            save();
        }
    }

    /// <summary>
    /// _onSceneLoaded runs once the city scene has loaded.
    /// </summary>
    public void GoToCityScene(Hashtable _parameters = null, Action _onSceneLoaded = null)
    {
        fsm.ChangeState(cityState, _parameters);
        if (_onSceneLoaded != null)
        {
            _onSceneLoaded();
        }
    }

    /// <summary>
    /// True while the game moves between its scenes (the start-up's loading).
    /// </summary>
    public bool IsTransitionAcitve()
    {
        return fsm.GetCurrentState() == loadingState;
    }

    public GameStates ActualGameStateBasedOnCurrentScene()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case CITY_SCENE:
                return GameStates.City;
            case WORLD_MAP_SCENE:
                return GameStates.WorldMap;
            case COMBAT_SCENE:
                return GameStates.Combat;
            default:
                return GameStates.None;
        }
    }

    // The store, as the boot scene holds it: the remote settings (taken again when new values come),
    // the offers, the shop manager with its validator and products, and both shop windows. Their
    // serialized values ship as Resources/Prefabs/<type>.json, the products one a line in
    // Resources/Shop/ShopItems.txt, each an object named after its item, which the windows' buy
    // buttons point at.
    private bool skipInitializationWhenReturningFromBackground;
    private float skipInitializationUntil;
    private bool tutorialActive;

    private void InitializeShop()
    {
        RemoteSettingsController remoteSettings = AddWithPrefabValues<RemoteSettingsController>(gameObject);
        remoteSettings.Initialized();
        RemoteSettings.Updated += remoteSettings.Initialized;
        AddWithPrefabValues<ShopOffersManager>(gameObject);
        GameObject shop = new GameObject("ShopManager");
        shop.AddComponent<InAppValidator>();
        ShopManager shopManager = AddWithPrefabValues<FENLAREXShopManager>(shop);
        foreach (string product in Resources.Load<TextAsset>("Shop/ShopItems").text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            GameObject item = new GameObject("ShopItem");
            item.transform.SetParent(shop.transform, false);
            BravoShopItem shopItem = item.AddComponent<BravoShopItem>();
            JsonUtility.FromJsonOverwrite(product, shopItem);
            item.name = shopItem.inGameItemName;
            shopManager.ShopItems.Add(shopItem);
        }
        shopManager.Init();
        AddWithPrefabValues<GladiatorShopWindows>(new GameObject("GladiatorShopWindows")).Init();
        AddWithPrefabValues<GladiatorOffersShopWindows>(new GameObject("GladiatorOffersShopWindows")).Init();
    }

    private static T AddWithPrefabValues<T>(GameObject _owner) where T : Component
    {
        T component = _owner.AddComponent<T>();
        TextAsset values = Resources.Load<TextAsset>("Prefabs/" + typeof(T).Name);
        if (values != null)
        {
            JsonUtility.FromJsonOverwrite(values.text, component);
        }
        return component;
    }

    /// <summary>
    /// While the store's own screens are in front (a purchase), coming back to the game does not run
    /// the start-up again; the timed form holds for the given seconds.
    /// </summary>
    public void ToggleSkipInitializationWhenReturningFromBackground(bool _skip)
    {
        skipInitializationWhenReturningFromBackground = _skip;
    }

    public void SkipInitializationWhenReturningFromBackground(float _seconds)
    {
        skipInitializationUntil = Time.realtimeSinceStartup + _seconds;
    }

    /// <summary>
    /// The player is watching another player's city.
    /// </summary>
    public bool isSpectator { get { return VisitCityManager.instance.IsVisiting; } }

    public bool IsTutorialActive()
    {
        return tutorialActive;
    }
}
