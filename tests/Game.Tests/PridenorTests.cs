using System.Collections.Generic;
using System.Linq;
using com.pridenor;
using UnityEngine;
using Xunit;

public class PridenorTests : EngineTest
{
    const string Plugin = "com.pridenor.unity.Plugin.getInstance.";

    static List<string> PluginCalls() { return AndroidJavaObject.calls.Select(c => c.ToString()).Where(c => c.StartsWith(Plugin)).Select(c => c.Substring(Plugin.Length)).ToList(); }

    static Pridenor Sdk(string sharedKey, string androidKey)
    {
        var sdk = AddInactive<Pridenor>("Pridenor", out GameObject go);
        sdk.ApiKey = sharedKey;
        sdk.ApiSecret = "shared-secret";
        sdk.AndroidApiKey = androidKey;
        go.SetActive(true);
        return sdk;
    }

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
        Assert.Equal(new[] { "init(Pridenor, android-key, shared-secret, )" }, PluginCalls());

        EngineLoop.Reset();
        Sdk("", "");
        EngineLoop.Run();
        Assert.True(Pridenor.instance == null);
        Assert.Empty(PluginCalls());
    }

    [Fact]
    public void EachRedeemCallReachesThePluginWithTheRedeemMethod()
    {
        Pridenor sdk = Sdk("shared-key", "");
        sdk.redeemMethod = Pridenor.RedeemMethod.Transactional;
        AndroidJavaObject.calls.Clear();

        sdk.RedeemForAdjust("{\"campaign\":\"c1\"}");
        sdk.RedeemForAdjust(new Probe());
        sdk.RedeemForKochava("k");
        sdk.RedeemForAppsFlyer("a");
        sdk.kUnityOnOpenURL("{\"url\":\"game://gift\"}");
        sdk.kUnityOnOpenURL("{\"url\":\"\"}");
        sdk.RedeemForInstallReferrer();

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

        EngineLoop.Run();

        Assert.Equal(new[] { "setUserId", "redeemForAdjust", "redeemForAppsFlyer", "redeemForKochava" }, PluginCalls().Select(c => c.Substring(0, c.IndexOf('('))));
        Assert.Contains("redeemForAppsFlyer(Quick, {\"campaign\":\"{your voucher TRC, e.g. pridenor_cmp_12345}\"})", PluginCalls());
    }
}
