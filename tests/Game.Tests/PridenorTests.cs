/*
 * The Pridenor component is tested through recorded Android Java calls. AndroidJavaObject.calls
 * records every call, and PluginCalls keeps, in order, only the calls on the plugin instance, with
 * that prefix cut off. Sdk sets the keys on an inactive object and then activates it, and its
 * start-up sends init at that point. The tests then check which redeem calls reach the plugin, how
 * voucher content becomes pending gifts, and how the plugin's answers reach a content listener.
 */
using System.Collections.Generic;
using System.Linq;
using com.pridenor;
using com.pridenor.SimpleJSON;
using GameSparks.Core;
using UnityEngine;
using Xunit;

public class PridenorTests : EngineTest
{
    /// <summary>
    /// Every plugin call's text starts with this prefix, and PluginCalls cuts it off before
    /// comparing.
    /// </summary>
    const string Plugin = "com.pridenor.unity.Plugin.getInstance.";

    static List<string> PluginCalls() { return AndroidJavaObject.calls.Select(c => c.ToString()).Where(c => c.StartsWith(Plugin)).Select(c => c.Substring(Plugin.Length)).ToList(); }

    /// <summary>
    /// The object is built inactive so that the keys and secret are set before activation runs the
    /// start-up. The first test shows init is already recorded when this method returns.
    /// </summary>
    static Pridenor Sdk(string sharedKey, string androidKey)
    {
        var sdk = AddInactive<Pridenor>("Pridenor", out GameObject go);
        sdk.ApiKey = sharedKey;
        sdk.ApiSecret = "shared-secret";
        sdk.AndroidApiKey = androidKey;
        go.SetActive(true);
        return sdk;
    }

    /// <summary>
    /// Gives RedeemForAdjust an object with public properties. Each value is sent as a string, and
    /// the property that is null does not appear in the JSON.
    /// </summary>
    public class Probe
    {
        public int Count { get { return 3; } }
        public string Network { get { return "ads"; } }
        public string Empty { get { return null; } }
    }

    [Fact]
    public void StartPrefersTheAndroidKeyAndRemovesItselfWithoutOne()
    {
        Sdk("shared-key", "android-key");
        // The Android key wins over the shared key.
        Assert.Equal(new[] { "init(Pridenor, android-key, shared-secret, )" }, PluginCalls());

        // The loop is reset so the second setup starts on its own.
        EngineLoop.Reset();
        // With both keys empty, the component removes itself after a loop run, and no init is
        // sent.
        Sdk("", "");
        EngineLoop.Run();
        // Unity's overloaded == makes a destroyed object compare equal to null, which Assert.Null
        // would not check.
        Assert.True(Pridenor.instance == null);
        Assert.Empty(PluginCalls());
    }

    [Fact]
    public void EachRedeemCallReachesThePluginWithTheRedeemMethod()
    {
        Pridenor sdk = Sdk("shared-key", "");
        sdk.redeemMethod = Pridenor.RedeemMethod.Transactional;
        // Clears the init call so only the calls below are compared.
        AndroidJavaObject.calls.Clear();

        sdk.RedeemForAdjust("{\"campaign\":\"c1\"}");
        sdk.RedeemForAdjust(new Probe());
        sdk.RedeemForKochava("k");
        sdk.RedeemForAppsFlyer("a");
        sdk.kUnityOnOpenURL("{\"url\":\"game://gift\"}");
        // An empty URL sends nothing, so the expected list holds a single deep link.
        sdk.kUnityOnOpenURL("{\"url\":\"\"}");
        sdk.RedeemForInstallReferrer();

        // Each call passes the redeem method first, then its data.
        Assert.Equal(new[]
        {
            "redeemForAdjust(Transactional, {\"campaign\":\"c1\"})",
            "redeemForAdjust(Transactional, {\"Count\":\"3\",\"Network\":\"ads\"})",
            "redeemForKochava(Transactional, k)",
            "redeemForAppsFlyer(Transactional, a)",
            "redeemForDeepLink(Transactional, game://gift)",
            "redeemForInstallReferrer(Transactional)",
        }, PluginCalls());
    }

    [Fact]
    public void DemoScreenStartRunsItsCalls()
    {
        Sdk("shared-key", "");
        new GameObject("Demo").AddComponent<PridenorDemoUI>();
        AndroidJavaObject.calls.Clear();

        // One loop run lets the demo screen's start-up send its calls.
        EngineLoop.Run();

        Assert.Equal(new[] { "setUserId", "redeemForAdjust", "redeemForAppsFlyer", "redeemForKochava" }, PluginCalls().Select(c => c.Substring(0, c.IndexOf('('))));
        // The demo's calls use the Quick method and its placeholder campaign text.
        Assert.Contains("redeemForAppsFlyer(Quick, {\"campaign\":\"{your voucher TRC, e.g. pridenor_cmp_12345}\"})", PluginCalls());
    }

    /// <summary>
    /// Builds content holding two vouchers. V1's type carries a "#store" suffix, and V2's quantity
    /// is the argument, so any text that is not a number makes V2 unreadable.
    /// </summary>
    static string Content(string secondQuantity)
    {
        return "{\"app\":{\"commitUrl\":\"https://redeem.test/commit\",\"vouchers\":{"
            + "\"V1\":{\"description\":\"Welcome\",\"values\":[{\"displayName\":\"Gems\",\"type\":\"HARD_COIN#store\",\"quantity\":\"50\"}]},"
            + "\"V2\":{\"description\":\"Bonus\",\"values\":[{\"displayName\":\"Orb\",\"type\":\"ORB\",\"quantity\":\"" + secondQuantity + "\"}]}}},"
            + "\"device\":{}}";
    }

    [Fact]
    public void TheStartJoinsTheListenerAndVouchersBecomePendingGifts()
    {
        // The login answer must be served before GameFSM starts. Its userId then reaches the
        // plugin through setUserId.
        GSServer.On("DeviceAuthenticationRequest", _ => "{\"userId\":\"p7\"}");
        Pridenor sdk = Sdk("shared-key", "");
        sdk.gameObject.AddComponent<FENLAREXPridenorContentListener>();
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
        // The game's start-up links the listener added above to the component.
        Assert.Same(FENLAREXPridenorContentListener.Instance, sdk.contentListener);
        Assert.Contains("setUserId(p7)", PluginCalls());

        sdk.onEnableContent(Content("2"));

        // Each voucher's description becomes a pending reward's message, in the order V1, V2.
        Assert.Equal(new[] { "Welcome", "Bonus" }, GameFSM.gameData.pendingRewards.Select(r => r.msg));
        var gems = GameFSM.gameData.pendingRewards[0].gifts.Single();
        // The type is cut at '#', so "HARD_COIN#store" becomes HARD_COIN, and the quantity "50" is
        // read as the number 50.
        Assert.Equal(("HARD_COIN", "Gems", 50), (gems.type, gems.displayName, gems.quantity));
        Assert.True(GameFSM.gameData.pendingRewards.All(r => r.isAGift));
        // Once the gifts are granted, the redeem is committed with the content's commitUrl and the
        // voucher codes as a JSON array.
        Assert.Equal("commit(https://redeem.test/commit, [\"V1\",\"V2\"])", PluginCalls().Last());

        // A voucher that can't be read fails the whole redeem: nothing is granted and nothing committed.
        int calls = PluginCalls().Count;
        sdk.onEnableContent(Content("two"));
        // The count is still the 2 rewards from the first redeem.
        Assert.Equal(2, GameFSM.gameData.pendingRewards.Count);
        Assert.Equal(calls, PluginCalls().Count);
    }

    /// <summary>
    /// Returns every voucher code from enableContent and logs each answer it gets.
    /// </summary>
    class Recorder : Pridenor.ContentListener
    {
        public readonly List<string> log = new List<string>();
        public List<string> enableContent(JSONNode app, JSONNode device) { return app["vouchers"].Keys.ToList(); }
        public void redeemComplete(List<string> codes) { log.Add("complete " + (codes == null ? "none" : string.Join(",", codes))); }
        public void redeemFailed(string message) { log.Add("failed " + message); }
    }

    [Fact]
    public void RedeemAnswersReachTheListener()
    {
        Pridenor sdk = Sdk("shared-key", "");
        var recorder = new Recorder();
        sdk.contentListener = recorder;

        sdk.onRedeemComplete("[\"V1\",\"V2\"]");
        sdk.onRedeemFailed("expired");
        // An empty answer reaches redeemComplete with null codes.
        sdk.onRedeemComplete("");
        // Content without app data is reported through redeemFailed.
        sdk.onEnableContent("{\"device\":{}}");
        // With app data, the codes that enableContent returns come back through redeemComplete.
        sdk.onEnableContent("{\"app\":{\"vouchers\":{\"V3\":{}}},\"device\":{}}");

        Assert.Equal(new[] { "complete V1,V2", "failed expired", "complete none", "failed Unexpected invalid content: app data", "complete V3" }, recorder.log);
    }
}
