using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own saved game, a fixed random seed, networks that fill and an empty engine;
/// the engine's state is static, so tests run one at a time. What the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), "security-test-" + Guid.NewGuid().ToString("N") + ".prefs.txt");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("SECURITY_PLAYERPREFS", prefsPath);
        EngineLoop.Reset();
        UnityEngine.Random.InitState(7);
        Umeng.Analytics.Events.Clear();
        com.adjust.sdk.Adjust.Tracked.Clear();
        UnityEngine.Advertisements.Advertisement.NoFill = false;
        AudienceNetwork.AudienceAd.NoFill = false;
        GoogleMobileAds.Api.MobileAd.NoFill = false;
        Data.ReadAllData();
        Console.SetOut(Output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(EngineLoop.Errors);
        EngineLoop.Reset();
        File.Delete(prefsPath);
    }

    internal static DataMgr Data { get { return DataMgr.getPtr(); } }

    protected static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

    protected static string DaysAgo(int days)
    {
        return DateTime.Now.AddDays(-days).ToString("yyyyMMdd");
    }

    /// <summary>Starts the game as its user does; unless asked, today's login reward is already taken.</summary>
    protected static Host StartGame(bool loggedInToday = true)
    {
        if (loggedInToday)
        {
            Data.setLastLoginTime(Today);
        }
        return Host.Start(SceneBuilder.BuildGame());
    }

    /// <summary>A finger tap on PATH.</summary>
    protected static void Tap(Host host, string path)
    {
        host.Press(path);
        host.Release(path);
    }

    protected static T Component<T>(Host host, string path)
    {
        return host.Find(path).GetComponent<T>();
    }
}
