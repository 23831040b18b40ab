/*
 * Batches cloud uploads of the registered save entries (game data and task data) and loads them
 * back. Resource or orb changes mark the game data as modified. Update uploads once the player is
 * online and logged in, bootstrapping has finished, the summed stamp differs from the last
 * uploaded one and the save threshold has elapsed. UploadNow starts a batch under a fresh batchId
 * and runs PerformSave for each entry. The last completion uploads the user info, replaces the
 * batch on the server, applies the new upload ids, stores the stamp and clears IsUploading. Load
 * fetches by upload id and falls back to the file name.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(FENLAREXResourcesManager))]
public class OnlineSaveManager : MonoBehaviour {
    /// <summary>
    /// Seconds between automatic uploads in normal mode; MultiDeviceMode lowers this to
    /// MULTIDEVICE_SAVEGAME_THRESHOLD.
    /// </summary>
    public static readonly int DEFAULT_SAVEGAME_THRESHOLD = 600;
    public static readonly int MULTIDEVICE_SAVEGAME_THRESHOLD = 5;
    public static readonly int SOFT_FORCE_THRESHOLD = 2;

    /// <summary>
    /// Seconds IsUploading may stay true before Update clears it, so a completion that never
    /// arrives cannot block saving indefinitely.
    /// </summary>
    public static readonly int MAX_TIME_IS_UPLOADING = 10;

    protected static OnlineSaveManager instance;
    protected static bool multiDeviceMode = false;

    public static OnlineSaveManager Instance {
        get {
            return instance;
        }
    }

    protected static int saveGameThreshold = DEFAULT_SAVEGAME_THRESHOLD;

    public bool MultiDeviceMode {
        get {
            return multiDeviceMode;
        }
        set {
            // The new threshold applies on the next Update through GetSecondsLeftToSave. For
            // example, switching on when the last save was 6 seconds ago gives 5 - 6 = -1, so an
            // upload is due at once.
            saveGameThreshold = value ? MULTIDEVICE_SAVEGAME_THRESHOLD : DEFAULT_SAVEGAME_THRESHOLD;
            multiDeviceMode = value;
        }
    }

    /// <summary>
    /// Start of the current save window. An upload is due once this time plus saveGameThreshold has
    /// passed, and ReescheduleBatch moves it back to shorten the wait.
    /// </summary>
    public static DateTime lastTimeSaved = DateTime.UtcNow;

    /// <summary>
    /// Keyed by each saved object's runtime type; it is static so the static batch callbacks in
    /// PerformSave can reach it.
    /// </summary>
    private static Dictionary<Type, SaveEntry> saveEntries = new Dictionary<Type, SaveEntry>();

    private class SaveEntry {
        public object objectToSave;
        public string filename;
        public bool uploadConfirmed;
        /// <summary>
        /// Holds the upload id the server returns; it is copied onto the object only when the whole
        /// batch finishes.
        /// </summary>
        public string newId = string.Empty;
    }

    /// <summary>
    /// GUID shared by every upload in one batch; it is appended to file names so completions from
    /// other batches can be told apart.
    /// </summary>
    protected static string batchId;

    /// <summary>
    /// While this is true, Save and UploadNow do nothing.
    /// </summary>
    public static bool IsUploading { get; private set; }

    public void OnApplicationQuit() {
        instance = null;
    }

    public void Initialize() {
        // Both managers must already have instances here, because Instance is dereferenced without
        // a null check.
        FENLAREXResourcesManager.Instance.OnResourcesModified += OnResourcesModified;
        OrbManager.Instance.OnOrbsModified += OnOrbsModified;

        //Add entities to save
        SaveEntry gameData = new SaveEntry();
        gameData.objectToSave = GameFSM.gameData;
        gameData.filename = typeof(GameData).ToString();
        gameData.uploadConfirmed = false;

        SaveEntry taskManagerData = new SaveEntry();
        taskManagerData.objectToSave = GameFSM.TaskSaveGame;
        taskManagerData.filename = "TaskManager";
        taskManagerData.uploadConfirmed = false;

        // Dictionary.Add throws on an existing key, so Initialize can run only once until
        // OnDestroy clears the entries.
        saveEntries.Add(typeof(GameData), gameData);
        saveEntries.Add(typeof(OnlineTaskManagerData), taskManagerData);
    }

    private void OnDisable() {
        if (FENLAREXResourcesManager.Instance != null) {
            FENLAREXResourcesManager.Instance.OnResourcesModified -= OnResourcesModified;
        }

        if (OrbManager.Instance != null) {
            OrbManager.Instance.OnOrbsModified -= OnOrbsModified;
        }
    }

    void OnDestroy() {
        saveEntries.Clear();
    }

    private void OnResourcesModified(ResourceTypes _resource, int _oldQuantity, int _newQuantity, Transform _source) {
        GameFSM.gameData.SetIsModified(true);
    }

    private void OnOrbsModified(string _resource, int _oldQuantity, int _newQuantity, Transform _source) {
        GameFSM.gameData.SetIsModified(true);
    }

    void Awake() {
        instance = this;
    }

    private float isUploadingSecurityTimer;

    void Update() {
        if (GameFSM.Instance == null) {
            return;
        }

        if (GameFSM.Instance.OnlineInitBoostrapRunning) {
            return;
        }

        FENLAREXOnlineManager onlineManager = FENLAREXOnlineManager.Instance;
        bool availableOnlineMode = onlineManager.IsAvailable() && onlineManager.IsLogged() && onlineManager.InternetAvailable;

        if (!availableOnlineMode) {
            return;
        }

        // While maintenance is running the save stays due, so it fires in the first frame after
        // maintenance ends.
        if (IsStampModified() && GetSecondsLeftToSave() <= 0 && !FENLAREXOnlineManager.Instance.PerformingMaintenance) {
            UploadNow(null);
        }

        // For example, after 10 seconds of frames with IsUploading set, the flag is forced false
        // so a new batch can start.
        if (IsUploading) {
            isUploadingSecurityTimer += Time.deltaTime;
        } else {
            isUploadingSecurityTimer = 0;
        }

        if (isUploadingSecurityTimer >= MAX_TIME_IS_UPLOADING) {
            IsUploading = false;
        }
    }

    public void Save<T>(string _filename, T _objectToSave) where T : OnlineResource, new() {
        if (IsUploading) {
            return;
        }
        // Only registered types are updated. The check on IsUploading above keeps a running batch
        // from having its objects swapped before the final SetUploadId loop.
        if (saveEntries.ContainsKey(_objectToSave.GetType())) {
            SaveEntry entry = saveEntries[_objectToSave.GetType()];
            entry.objectToSave = _objectToSave;
            entry.filename = _filename;
        }
    }

    public static void PerformSave<T>(string _filename, T _objectToSave, Action<LogEventResponse> _onLastCompleted) where T : OnlineResource, new() {

        // If no upload is running, the batch is reset and lastTimeSaved is set a full threshold
        // back, so the next Update sees zero seconds left. If an upload is running, nothing
        // happens.
        if (_objectToSave == null) {
            ReescheduleBatch(0);
            return;
        }
        IsUploading = true;

        Action<UploadCompleteMessage> actionUpLoadComplete = null;
        // The handler is declared first and assigned afterwards so that it can unsubscribe itself.
        actionUpLoadComplete = delegate (UploadCompleteMessage message) {
            if (!message.HasErrors) {

                if (message.UploadData != null && message.UploadData.FileName.Contains(_filename) && message.UploadData.FileName.Contains(batchId)) {
                    saveEntries[_objectToSave.GetType()].newId = message.UploadId;
                    UploadCompleteMessage.Listener -= actionUpLoadComplete;
                    // The handler that finds every other entry already confirmed finishes the
                    // batch without confirming its own entry. With two entries, the first
                    // completion confirms itself (0 == 1 is false), and the second sees 1 == 1 and
                    // finishes.
                    if (IsLastOfBatch()) {
                        //Perform last upload
                        FENLAREXOnlineManager.Instance.UploadUserInfo(GameFSM.userSaveGame.GetUserInfo(), (LogEventResponse _userInfoResponse) => {
                            FENLAREXOnlineManager.Instance.ReplaceBatchUpload(batchId, (LogEventResponse _response) => {
                                // The stamp is stored only after the server accepts the batch, so
                                // a failed batch leaves IsStampModified true.
                                lastModifiedStamp = CalculateStamp();
                                foreach (KeyValuePair<Type, SaveEntry> entry in saveEntries) {
                                    ((OnlineResource)entry.Value.objectToSave).SetUploadId(entry.Value.newId);
                                }
                                GameFSM.userSaveGame.user.SetLastTimeWriteOnlineUtc(TimeManager.Instance.GetServerTime());
                                if (GameFSM.Instance != null) {
                                    GameFSM.Instance.SaveUserLocalData(true);
                                }

                                if (_onLastCompleted != null) {
                                    _onLastCompleted.Invoke(_response);
                                }

                                FENLAREXOnlineManager.Instance.DeleteOrphanFiles(null);
                                // IsUploading is cleared last, after the local save and the
                                // caller's callback.
                                IsUploading = false;
                            });
                        }, null);
                    } else {
                        SetUploadConfirmed(_objectToSave.GetType());
                    }
                } else if (!_filename.Contains(batchId)) {
                    //a later batch has begun: this upload can no longer match
                    UploadCompleteMessage.Listener -= actionUpLoadComplete;
                }
            } else {
                UploadCompleteMessage.Listener -= actionUpLoadComplete;
                // The flag must be cleared before rescheduling because ReescheduleBatch does
                // nothing while uploading; the value 3 makes the next automatic upload due three
                // seconds later.
                IsUploading = false;
                ReescheduleBatch(3);
            }
        };

        _objectToSave.SetLastDeviceNameModifier(SystemInfo.deviceName);
        // A null file name falls back to the type's full name.
        FENLAREXOnlineManager.Instance.UploadSaveGameByName(_filename ?? typeof(T).ToString(), _objectToSave, actionUpLoadComplete);
    }

    public void Load<T>(string uploadId, string filename, Action<T, bool> _OnLoadCompleted) where T : OnlineResource, new() {
        if (!string.IsNullOrEmpty(uploadId)) {
            FENLAREXOnlineManager.Instance.DownloadSaveGameByUploadId(uploadId, (GetUploadedResponse response, byte[] fileBytes) => {
                if (response.HasErrors) {
                    //Like no uploadId, we try to load by name
                    Load(null, filename, _OnLoadCompleted);
                } else {
                    T auxSaveGame = default(T);
                    // Success is reported as true even when the result is default, for example
                    // when the bytes could not be deserialized.
                    DownloadResponseHandler<T>(ref auxSaveGame, response, fileBytes);
                    _OnLoadCompleted.Invoke(auxSaveGame, true);
                }
            });
        } else {
            FENLAREXOnlineManager.Instance.DownloadSaveGameByName(filename, (GetUploadedResponse response, byte[] fileBytes) => {
                T auxSavegame = default(T);
                if (response.HasErrors) {
                    _OnLoadCompleted.Invoke(auxSavegame, false);
                } else {
                    DownloadResponseHandler<T>(ref auxSavegame, response, fileBytes);
                    _OnLoadCompleted.Invoke(auxSavegame, true);
                }
            }, null);
        }
    }

    private void DownloadResponseHandler<T>(ref T saveGame, GetUploadedResponse response, byte[] fileBytes) where T : OnlineResource, new() {
        saveGame = default(T);
        if (response != null && !response.HasErrors && fileBytes != null) {
            // ConversionMode.None makes TryToDeserialize try the game's configured write mode
            // first and then the others.
            saveGame = SaveGame<T>.TryToDeserialize(fileBytes, ConversionMode.None);
        }
    }

    private static void SetUploadConfirmed(Type type) {
        saveEntries[type].uploadConfirmed = true;
    }

    private static bool IsLastOfBatch() {
        int confirmedUploads = 0;
        foreach (KeyValuePair<Type, SaveEntry> entry in saveEntries) {
            if (entry.Value.uploadConfirmed) { confirmedUploads++; }
        }
        // True when exactly one entry is unconfirmed; with no entries this needs -1 confirmations,
        // so it is never true.
        return confirmedUploads == saveEntries.Count - 1;
    }

    private static void ResetBatch() {
        foreach (KeyValuePair<Type, SaveEntry> entry in saveEntries) {
            entry.Value.uploadConfirmed = false;
        }
        // A new GUID stops pending handlers of the old batch from matching file names.
        batchId = Guid.NewGuid().ToString();
    }

    private static void ReescheduleBatch(int seconds) {
        if (!IsUploading) {
            ResetBatch();
            // This makes GetSecondsLeftToSave return the given seconds. With a threshold of 600
            // and seconds = 3, lastTimeSaved = now - 597 s, and 600 - 597 = 3.
            lastTimeSaved = TimeManager.Instance.GetServerTime().AddSeconds(-saveGameThreshold + seconds);
        }
    }

    public static void SoftForce() {
        // Range excludes its upper bound, so the stamp falls between -10 and -3. It differs from
        // any non-negative CalculateStamp sum, which makes the upload fire about two seconds
        // later.
        lastModifiedStamp = UnityEngine.Random.Range(-10, -2);
        ReescheduleBatch(SOFT_FORCE_THRESHOLD);
    }

    public static void UploadNow(Action<LogEventResponse> _onComplete) {
        if (IsUploading) {
            return;
        }

        // Restarting the window here keeps Update from calling again for another full threshold.
        lastTimeSaved = TimeManager.Instance.GetServerTime();
        if (saveEntries != null && saveEntries.Count == 0) {
            if (_onComplete != null) {
                // With no registered entries the caller gets a success response immediately.
                _onComplete.Invoke(FENLAREXOnlineManager.Instance.ResponseOK);
            }
            return;
        }

        ResetBatch();
        foreach (KeyValuePair<Type, SaveEntry> pair in saveEntries) {
            SaveEntry entry = pair.Value;
            Type type = Instance.GetType();
            // Reflection lets PerformSave<T> run with each entry's key type, which is known only
            // at runtime.
            System.Reflection.MethodInfo method = type.GetMethod("PerformSave", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            System.Reflection.MethodInfo genericMethod = method.MakeGenericMethod(pair.Key);
            // Every PerformSave receives the same callback, but only the path for the last upload
            // of the batch invokes it.
            object[] param = new object[] { entry.filename + "_batch_" + batchId, entry.objectToSave, _onComplete };
            genericMethod.Invoke(null, param);
        }
    }

    private static int lastModifiedStamp = -1;

    /// <summary>
    /// Returns the sum of all resource quantities plus XP, fame and division, so states with equal
    /// sums look unchanged; it is 0 when the resources manager is missing.
    /// </summary>
    private static int CalculateStamp() {
        int result = 0;
        if (FENLAREXResourcesManager.Instance != null) {
            Dictionary<string, int> resources = FENLAREXResourcesManager.Instance.GetAllResources(false);
            if (resources != null) {
                foreach (KeyValuePair<string, int> resource in resources) {
                    result += resource.Value;
                }
            }
            result += GameFSM.userSaveGame.GetUserInfo().GetXp(true);
            result += GameFSM.userSaveGame.GetUserInfo().GetFame(true);
            result += GameFSM.userSaveGame.GetUserInfo().GetDivision(true);
        }
        return result;
    }

    public bool IsStampModified() {
        // False with no entries, so Update never uploads before Initialize.
        return lastModifiedStamp != CalculateStamp() && saveEntries.Count > 0;
    }

    public double GetSecondsLeftToSave() {
        // Positive while waiting; zero or less means an upload is due.
        return (lastTimeSaved.AddSeconds(saveGameThreshold) - TimeManager.Instance.GetServerTime()).TotalSeconds;
    }
}
