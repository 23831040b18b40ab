/*
 * The save files are tested through the game's own start-up and OrbManager. Boot starts GameFSM
 * with a chosen write mode, and AddOrbsAndSave changes an orb count and saves. LoadFromDisk then
 * reads the game data file back in the same mode. Orbs are kept both as plain counts and as
 * scrambled values, and each test checks that both copies agree after adding, spending,
 * overwriting, saving and loading.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
    const string GreenBig = "GREEN_BIG";

    /// <summary>
    /// The write mode is set while the object is inactive, so the start-up already writes its files
    /// in that mode.
    /// </summary>
    static GameFSM Boot(ConversionMode mode = ConversionMode.CompressedAndEncrypted)
    {
        GameFSM game = AddInactive<GameFSM>("GameFSM", out GameObject go);
        game.writeMode = mode;
        go.SetActive(true);
        Assert.True(EngineLoop.RunUntil(() => game.IsInitializationDone, 300));
        return game;
    }

    static void AddOrbsAndSave(int quantity)
    {
        OrbManager.Instance.Add(GreenBig, quantity);
        SaveGameManager.Instance.SaveGame();
        // The loop is run after SaveGame, before any test reads the file.
        EngineLoop.Run();
    }

    static GameData LoadFromDisk(ConversionMode mode)
    {
        return SaveGame<GameData>.Load(GameFSM.GAME_DATA_FILE, mode, true);
    }

    [Theory]
    [InlineData(ConversionMode.Plain, "json")]
    [InlineData(ConversionMode.Compressed, "enc")]
    [InlineData(ConversionMode.CompressedAndEncrypted, "enc")]
    public void SaveThenLoadGivesTheSameDataInEachMode(ConversionMode mode, string extension)
    {
        Boot(mode);
        AddOrbsAndSave(7);

        string path = SaveGame<GameData>.GetCompleteAndUniquePath(GameFSM.GAME_DATA_FILE, mode, false, false);
        // Plain mode writes .json, and both compressed modes write .enc.
        Assert.EndsWith("." + extension, path);
        byte[] file = File.ReadAllBytes(path);
        if (mode != ConversionMode.Plain)
        {
            // A compressed file starts with a 32-bit length equal to the bytes that follow it. For
            // example, a 100-byte file starts with 96.
            Assert.Equal(file.Length - 4, System.BitConverter.ToInt32(file, 0));
        }
        GameData loaded = LoadFromDisk(mode);
        Assert.Equal(7, loaded.orbs[GreenBig]);
        // The scrambled copy, read through GetUnsafeValue, matches the plain count.
        Assert.Equal(7, loaded.scrambledOrbs[GreenBig].GetUnsafeValue());
        Assert.Equal(GameFSM.gameData.orbs.Count, loaded.orbs.Count);
    }

    [Theory]
    [InlineData(ConversionMode.Compressed)]
    [InlineData(ConversionMode.CompressedAndEncrypted)]
    public void ADamagedMainFileLoadsFromTheBackup(ConversionMode mode)
    {
        Boot(mode);
        AddOrbsAndSave(5);
        // The main file ends up holding 7, and the save before it held 5.
        AddOrbsAndSave(2);

        string path = SaveGame<GameData>.GetCompleteAndUniquePath(GameFSM.GAME_DATA_FILE, mode, false, false);
        byte[] file = File.ReadAllBytes(path);
        // Keeps only the first half of the main file, so it can no longer be read.
        File.WriteAllBytes(path, file[..(file.Length / 2)]);

        // Loading falls back to the earlier save, which held 5.
        Assert.Equal(5, LoadFromDisk(mode).orbs[GreenBig]);
    }

    [Fact]
    public void TheStartBeginsANewGameThenLoadsTheSavedOne()
    {
        Boot();
        // The very first start writes a save file for the new game.
        Assert.True(File.Exists(SaveGame<GameData>.GetCompleteAndUniquePath(GameFSM.GAME_DATA_FILE, ConversionMode.CompressedAndEncrypted, false, false)));
        Assert.Equal(0, OrbManager.Instance.GetOrbQuantity(GreenBig));
        AddOrbsAndSave(3);

        // The loop is reset so the second Boot starts again and loads that file.
        EngineLoop.Reset();
        Boot();
        Assert.Equal(3, GameFSM.gameData.orbs[GreenBig]);
        Assert.Equal(3, OrbManager.Instance.GetOrbQuantity(GreenBig));
    }

    [Fact]
    public void AddingAndSpendingOrbsChangesBothCopiesAndSurvivesASave()
    {
        Boot();
        OrbManager.Instance.Add(GreenBig, 10);
        // 10 minus 4 leaves 6 in both copies.
        OrbManager.Instance.Substract(GreenBig, 4);
        Assert.Equal(6, OrbManager.Instance.GetAllOrbs()[GreenBig]);
        Assert.Equal(6, OrbManager.Instance.GetAllOrbsScrambled()[GreenBig].GetUnsafeValue());

        SaveGameManager.Instance.SaveGame();
        EngineLoop.Run();
        GameData loaded = LoadFromDisk(ConversionMode.CompressedAndEncrypted);
        Assert.Equal(6, loaded.orbs[GreenBig]);
        Assert.Equal(6, loaded.scrambledOrbs[GreenBig].GetUnsafeValue());

        // The overwrite replaces the count, and the scrambled copy follows it to 2.
        OrbManager.Instance.OverwriteResources(new System.Collections.Generic.Dictionary<string, int> { { GreenBig, 2 } });
        Assert.Equal(2, OrbManager.Instance.GetAllOrbsScrambled()[GreenBig].GetUnsafeValue());
    }

    [Fact]
    public void SpendingMoreOrbsThanOwnedIsRefused()
    {
        Boot();
        OrbManager.Instance.Add(GreenBig, 3);

        Assert.False(OrbManager.Instance.HasEnoughOrbs(GreenBig, 4));
        // Spending 4 of 3 changes nothing, so both copies still hold 3.
        OrbManager.Instance.Substract(GreenBig, 4);
        Assert.Equal(3, OrbManager.Instance.GetAllOrbs()[GreenBig]);
        Assert.Equal(3, OrbManager.Instance.GetAllOrbsScrambled()[GreenBig].GetUnsafeValue());
    }
}
