using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own saved game, a fixed random seed and an empty engine; the engine's state is
/// static, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), "security-test-" + Guid.NewGuid().ToString("N") + ".prefs.txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("SECURITY_PLAYERPREFS", prefsPath);
        EngineLoop.Reset();
        UnityEngine.Random.InitState(7);
        Umeng.Analytics.Events.Clear();
        com.adjust.sdk.Adjust.Tracked.Clear();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(prefsPath);
    }
}
