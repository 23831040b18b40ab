// The start: does the engine's part for the game's first scene. It creates the boot objects, as the
// scene holds them (GameFSM with the back-key handler beside it, and the voucher SDK with the game's
// content listener), answers the device login on the server stand-in with a local player, runs the
// stand-in's player loop until the start-up has reached the city, and prints the game's log on the
// way (Debug.Log writes to the console).
using System;
using System.IO;
using com.pridenor;
using GameSparks.Core;
using UnityEngine;

public static class Program
{
    const int MaxFrames = 30 * 60;

    public static int Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-host");
        Directory.CreateDirectory(Application.persistentDataPath);

        GSServer.On("DeviceAuthenticationRequest", _request => "{\"userId\":\"local-player\"}");

        var vouchers = new GameObject("Pridenor");
        vouchers.SetActive(false);
        Pridenor sdk = vouchers.AddComponent<Pridenor>();
        sdk.ApiKey = "host-api-key";
        sdk.ApiSecret = "host-api-secret";
        vouchers.AddComponent<FENLAREXPridenorContentListener>();
        vouchers.SetActive(true);

        var boot = new GameObject("GameFSM");
        boot.AddComponent<GameFSM>();
        boot.AddComponent<AndroidBackKey>();

        bool started = EngineLoop.RunUntil(() => GameFSM.Instance.fsm.GetCurrentState() == GameFSM.Instance.cityState, MaxFrames);
        EngineLoop.Run(30);
        foreach (AndroidJavaObject.JavaCall call in AndroidJavaObject.calls) Console.WriteLine("android: " + call);
        Console.WriteLine(started
            ? "host: the game started and reached the city after " + Time.frameCount + " frames"
            : "host: the game did not reach the city within " + MaxFrames + " frames");
        return started ? 0 : 1;
    }
}
