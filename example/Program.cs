// The example host: does the engine's part. It loads the scenes (built by Scenes.cs), runs frames of
// 1/30 s, and turns typed commands into a player's button presses, keys, mouse moves and touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// One frame in seconds; "wait 2" runs 60 of them.
    /// </summary>
    public const float frame = 1 / 30f;

    public static void Main()
    {
        // The handler must exist before the first load; LoadScene only marks the scene pending,
        // and this Frame applies it.
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        EngineHost.Frame(frame);
        var before = State();
        string line;
        while (!Application.isQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            // A failing command prints its exception and the loop goes on; the diff still shows
            // anything changed before the throw.
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
            var after = State();
            foreach (var key in before.Keys.Except(after.Keys)) Console.WriteLine("- " + key);
            // Vanished keys print as "- key", new or changed ones as "+ key value".
            foreach (var p in after.Where(p => !before.TryGetValue(p.Key, out var v) || v != p.Value)) Console.WriteLine("+ " + p.Key + " " + p.Value);
            before = after;
        }
        // End of input also quits, so OnApplicationQuit runs and PlayerPrefs are saved, but not a
        // second time.
        if (!Application.isQuit) Application.Quit();
    }

    static void Run(string line)
    {
        // "buy coins pack" gives command "buy" and arg "coins pack"; without a space arg is null.
        var parts = line.Split(' ', 2);
        string command = parts[0], arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (command)
        {
            // show, quit and wait skip the frame below; wait runs its own.
            case "show":
                foreach (var p in State()) Console.WriteLine(p.Key + " " + p.Value);
                return;
            case "quit":
                Application.Quit();
                return;
            case "wait":
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "key":
                // The KeyCode name is matched case-insensitively; the key counts as released for
                // the next frame only, as Frame then clears keysUp.
                Input.keysUp.Add(Enum.Parse<KeyCode>(arg, true));
                break;
            case "mouse":
                // "mouse 3 -1" sets Mouse X to 3 and Mouse Y to -1 for one frame.
                var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                Input.axes["Mouse X"] = xy[0];
                Input.axes["Mouse Y"] = xy[1];
                break;
            case "touch":
                Touch(arg);
                break;
            case "spray":
                Spray(int.Parse(arg));
                break;
            case "buy":
                Press("purchase", arg);
                break;
            default:
                Press(command, arg);
                break;
        }
        EngineHost.Frame(frame);
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames; zero or negative seconds run none.
        for (int i = (int)Math.Round(seconds / frame); i > 0; i--) EngineHost.Frame(frame);
    }

    // The truck enters that object's trigger.
    public static void Touch(string name) =>
        Scenes.Find(name).SendMessage("OnTriggerEnter", Scenes.Find("TruckModel").GetComponent<Collider>());

    // Water particles hit the fire.
    public static void Spray(int hits)
    {
        var water = UnityEngine.Object.FindObjectOfType<MyParticleSystem>();
        for (int i = hits; i > 0; i--) water.gameObject.SendMessage("OnParticleCollision", water.fireHigh);
    }

    // A button press: the public method of a script in the loaded scene (or of OBJECT, or OBJECT itself).
    public static void Press(string command, string arg = null)
    {
        // "PausePanel.SetActive" targets that object even when it is inactive; with no dot,
        // scripts on all active objects are tried in creation order.
        int dot = command.LastIndexOf('.');
        var target = dot < 0 ? null : Scenes.Find(command.Substring(0, dot));
        // The object's scripts come before the GameObject itself; an unknown object gives no
        // targets.
        IEnumerable<object> targets = dot < 0
            ? EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            : target ? target.GetComponents<MonoBehaviour>().Append<object>(target) : new object[0];
        foreach (var t in targets)
        {
            // DeclaredOnly skips inherited methods such as Invoke or GetComponent.
            var m = t.GetType().GetMethod(command.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // The first method with the matching parameter count wins; arg is converted with
            // invariant culture, so "3" fits an int parameter.
            if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
            var args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            // Script exceptions reach Main with their own type, not wrapped in
            // TargetInvocationException.
            m.Invoke(t, BindingFlags.DoNotWrapExceptions, null, args, null);
            return;
        }
        Console.WriteLine("no such button: " + command);
    }

    static SortedDictionary<string, string> State()
    {
        var state = new SortedDictionary<string, string>
        {
            ["scene"] = SceneManager.GetActiveScene().name,
            ["timeScale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture),
            ["fade"] = iTween.fadeAmount.ToString(CultureInfo.InvariantCulture),
        };
        foreach (var o in EngineHost.objects.Where(o => o.activeInHierarchy))
        {
            // Objects sharing a name share one entry; the last in creation order wins.
            state["object " + o.name] = o.transform.position.ToString();
            var text = o.GetComponent<Text>();
            if (text) state["text " + o.name] = text.text;
        }
        foreach (var p in PlayerPrefs.All) state["pref " + p.Key] = p.Value.ToString();
        return state;
    }
}
