using UnityEngine;

/// <summary>
/// Writes the player's local saves: the game state with the managers' live data, the account data and
/// the task manager's save.
/// </summary>
public class SaveGameManager : MonoBehaviour
{
    public static SaveGameManager Instance { get; private set; }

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

    public void SaveGame()
    {
        if (OrbManager.Instance != null)
        {
            GameFSM.gameData.orbs = OrbManager.Instance.GetAllOrbs();
            GameFSM.gameData.scrambledOrbs = OrbManager.Instance.GetAllOrbsScrambled();
        }
        SaveGame<GameData>.Save(GameFSM.GAME_DATA_FILE, GameFSM.gameData, GameFSM.Instance.writeMode);
        SaveGame<UserSaveGame>.Save(GameFSM.USER_SAVE_GAME_FILE, GameFSM.userSaveGame, GameFSM.Instance.writeMode);
        SaveGame<OnlineTaskManagerData>.Save(GameFSM.TASK_SAVE_GAME_FILE, GameFSM.TaskSaveGame, GameFSM.Instance.writeMode);
    }

    /// <summary>
    /// Saves locally and asks the cloud backup to upload soon; the reason goes to the log.
    /// </summary>
    public void SaveGameSoftWithUpload(string _reason)
    {
        Debug.Log("SaveGameManager: save with upload, " + _reason);
        SaveGame();
        GameFSM.gameData.SetIsModified(true);
        if (OnlineSaveManager.Instance != null)
        {
            OnlineSaveManager.SoftForce();
        }
    }
}
