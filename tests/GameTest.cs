// Each test starts the program as the host does: a fresh scene, its own save folder, the console captured.
using System;
using System.IO;
using System.Linq;
using AdNetwork;
using Store;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base class for every test class. The constructor resets the static player loop, the ad and store
/// clients and the analytics event list, then points persistent data at a folder unique to this
/// test. The assembly attribute above turns off parallel runs, since all of this state is shared.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Holds the real console so Dispose can restore it after Log has captured the output.
    /// </summary>
    private readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "cab-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Console.SetOut(Log);
        PlayerLoop.Reset();
        AdClient.Reset();
        StoreClient.Reset();
        AnalyticsTracker.SentEvents.Clear();
        // A fixed seed of 7 makes random spawns and destinations repeat from run to run.
        UnityEngine.Random.InitState(7);
        Application.persistentDataPath = SaveFolder;
    }

    protected string Start(RuntimePlatform platform = RuntimePlatform.WindowsEditor) => Host.Start(platform);

    /// <summary>
    /// Runs the commands in order and joins the text that each one returns, so a test can search
    /// one string.
    /// </summary>
    protected string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));

    protected static T Find<T>() where T : UnityEngine.Object => GameScene.Find<T>();

    protected static object Get(object target, string field) => GameScene.Get(target, field);

    protected static SaveGameData Save => SaveGameController.Instance.SaveGameData;

    protected static UIController.UIType ActiveUI => Find<UIController>().ActiveUI;

    public void Dispose()
    {
        Console.SetOut(_console);
        PlayerLoop.Reset();
        // This check is needed because a test that never saved leaves no folder, and
        // Directory.Delete throws on a missing path.
        if (Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
    }
}
