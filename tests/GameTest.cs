/*
 * GameTest gives every test helpers over the engine host: loading a scene followed by one frame,
 * finding objects by name, and Play, which sets the level before loading GamePlay. Tests run one
 * at a time because both the game's state and the engine's state are static.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: the game's static fields back at their first values, the engine
// reset, the example's scenes registered and MainMenu loaded.
public abstract class GameTest
{
    /// <summary>
    /// The public static fields of GameConstants and RewardedVideo are gathered once, and their
    /// values are read when the type is initialised, before any test has changed them.
    /// </summary>
    static readonly FieldInfo[] gameFields = new[] { typeof(GameConstants), typeof(RewardedVideo) }
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public)).ToArray();
    static readonly object[] firstValues = gameFields.Select(f => f.GetValue(null)).ToArray();
    /// <summary>
    /// xUnit creates a new instance for each test, so each Log holds only that test's output.
    /// </summary>
    StringWriter log = new StringWriter();

    protected GameTest()
    {
        // Static fields are restored first, then the engine is reset. The console is redirected
        // before any scene loads, so MainMenu's log lines are captured too.
        for (int i = 0; i < gameFields.Length; i++) gameFields[i].SetValue(null, firstValues[i]);
        EngineHost.Reset();
        Console.SetOut(log);
        Scenes.Register();
        Load("MainMenu");
    }

    protected string Log => log.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static void Frame() => EngineHost.Frame(Program.frame);
    protected static void Wait(float seconds) => Program.Wait(seconds);
    protected static void Load(string scene) { SceneManager.LoadScene(scene); Frame(); }
    protected static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static GameObject Find(string name) => Scenes.Find(name);
    /// <summary>
    /// A missing object converts to false. activeInHierarchy is also false when any parent is
    /// inactive.
    /// </summary>
    protected static bool Shown(string name) => Find(name) && Find(name).activeInHierarchy;

    protected static GamePlayManager Play(int level)
    {
        // The level is set before the load, so the GamePlay scene already sees it when it starts.
        GameConstants.activeLevel = level;
        Load("GamePlay");
        return Get<GamePlayManager>();
    }
}
