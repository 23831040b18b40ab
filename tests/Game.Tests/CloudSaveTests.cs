using System;
using GameSparks.Core;
using UnityEngine;
using Xunit;

/// <summary>
/// The cloud backup as the start creates it, against the server stand-in, which keeps the uploaded
/// files; the game's events are answered here as its server does: a replaced batch becomes the
/// player's current files.
/// </summary>
public class CloudSaveTests : EngineTest
{
    const string Gold = "GOLD";

    int batches;
    string batch;

    /// <summary>
    /// The wait between backups is counted from now (the backup's times are static, as in the game).
    /// </summary>
    void Boot()
    {
        OnlineSaveManager.lastTimeSaved = DateTime.UtcNow;
        GSServer.On("DeviceAuthenticationRequest", r => """{"userId":"p1"}""");
        GSServer.On("UPLOAD_USER_INFO", r => "{}");
        GSServer.On("REPLACE_BATCH_UPLOAD", r => { batches++; batch = r.GetString("batchId"); return "{}"; });
        GSServer.On("DELETE_ORPHAN_FILES", r => "{}");
        GSServer.On("GET_UPLOAD_ID_BY_NAME", r => $$$"""{"scriptData":{"uploadId":"{{{GSServer.FindUpload(r.GetString("fileName") + "_batch_" + batch)}}}"}}""");
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
    }

    /// <summary>
    /// Lets the wait between backups run out; the number of batches the backup then completes.
    /// </summary>
    int BackUp()
    {
        int before = batches;
        OnlineSaveManager.lastTimeSaved = DateTime.UtcNow.AddHours(-1);
        EngineLoop.Run(10);
        Assert.False(OnlineSaveManager.IsUploading);
        return batches - before;
    }

    static GameData Restore(string uploadId)
    {
        GameData restored = null;
        OnlineSaveManager.Instance.Load<GameData>(uploadId, typeof(GameData).ToString(), (data, ok) => { Assert.True(ok); restored = data; });
        Assert.True(EngineLoop.RunUntil(() => restored != null, 10));
        return restored;
    }

    [Fact]
    public void TheBackupUploadsWhenTheResourcesXpOrFameStampChangesAndNotOtherwise()
    {
        Boot();
        BackUp();
        Assert.Equal(0, BackUp());

        GameFSM.gameData.resources[Gold] = 50;
        Assert.Equal(1, BackUp());
        GameFSM.userSaveGame.GetUserInfo().xp += 10;
        Assert.Equal(1, BackUp());
        GameFSM.userSaveGame.GetUserInfo().fame += 3;
        Assert.Equal(1, BackUp());
        Assert.Equal(0, BackUp());
        OnlineSaveManager.lastTimeSaved = DateTime.UtcNow;
    }

    [Fact]
    public void ARestoreByUploadIdOrElseByNameBringsTheSavedDataBack()
    {
        Boot();
        GameFSM.gameData.resources[Gold] = 40;
        OnlineSaveManager.SoftForce();
        Assert.Equal(1, BackUp());
        string uploadId = GameFSM.gameData.GetUploadId();
        Assert.NotEmpty(GameFSM.TaskSaveGame.GetUploadId());
        Assert.Equal(uploadId, SaveGame<GameData>.Load(GameFSM.GAME_DATA_FILE, ConversionMode.CompressedAndEncrypted, true).GetUploadId());
        GameFSM.gameData.resources[Gold] = 10;

        Assert.Equal(40, Restore(uploadId).resources[Gold]);
        Assert.Equal(40, Restore(null).resources[Gold]);
        Assert.Equal(40, Restore("deleted").resources[Gold]);
    }

    [Fact]
    public void AFailedUploadIsRetriedWithinSeconds()
    {
        Boot();
        // The game state is stored, the task manager's upload is refused: the batch fails.
        int urls = 0;
        GSServer.On("GetUploadUrlRequest", r => urls++ == 0 ? """{"url":"http://localhost/upload/1"}""" : """{"error":{"url":"REFUSED"}}""");
        OnlineSaveManager.SoftForce();

        Assert.Equal(0, BackUp());
        Assert.InRange(OnlineSaveManager.Instance.GetSecondsLeftToSave(), 0, 3);
        OnlineSaveManager.lastTimeSaved = DateTime.UtcNow;
    }
}
