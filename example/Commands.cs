// Unity's part of the game here: it builds the first scene and drives the frames from typed commands, one a
// line, each followed by a frame (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Scenes must be registered first, because Load calls the builder stored under the name and an
    /// unregistered name throws. The loop stops at the end of input, at a line that trims to quit,
    /// or once Application.Quit has cleared isPlaying.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Splash");
        for (string line; Application.isPlaying && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            Run(line);
    }

    /// <summary>
    /// Each handled command ends with exactly one Engine.Step, so even an unknown or failed command
    /// costs a frame; a blank line returns before stepping and costs none.
    /// </summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Counts frames, not game seconds: "wait 0.5" gives 30 frames, 29 stepped here
                    // and the last by the Step at the end of Run; "wait 0" still gets that one
                    // trailing frame.
                    for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 1; frames--) Engine.Step();
                    break;
                // With no third word ElementAtOrDefault gives null, which makes Click look for a
                // method with no parameters.
                case "click": Click(words[1], words.ElementAtOrDefault(2)); break;
                case "slide": Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
                // An unknown key name makes Enum.Parse throw an ArgumentException, which the
                // filter below prints. Input is cleared at the end of each Step, so the key counts
                // for that one frame.
                case "key": Engine.Hold(Enum.Parse<KeyCode>(words[1])); break;
                case "tap": Engine.Tap(Number(words[1]), Number(words[2])); break;
                case "enter":
                    // Find and Bike throw ArgumentException when nothing active matches, so a
                    // missing object is printed rather than sent.
                    GameObject trigger = Find(words[1]), bike = Bike();
                    // Both sides get OnTriggerEnter with the other's collider, as a physics
                    // contact between the two would give them.
                    trigger.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
                    bike.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
                    break;
                case "crash": Bike().AddComponent<AudioListener>(); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message);
        }
        Engine.Step();
    }

    // What a button wired to the method does: the first script of an active object that has it.
    static void Click(string method, string arg)
    {
        // Scans active objects in Engine.Objects order and their scripts in the order they were
        // added; GetMethod without flags sees public methods only.
        foreach (var script in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            var parameters = script.GetType().GetMethod(method)?.GetParameters();
            // The parameter count must match the command: none without an argument, one with it.
            if (parameters == null || parameters.Length != (arg == null ? 0 : 1)) continue;
            var type = parameters.FirstOrDefault()?.ParameterType;
            // A GameObject parameter is resolved by name, so "click Ok Insufficient" passes that
            // object; any other type is converted with the invariant culture, so "click Select1 2"
            // passes 2 to an int parameter. SendMessage then reaches every script on that object
            // with the method, not only the one found.
            script.gameObject.SendMessage(method, arg == null ? null : type == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture));
            return;
        }
        Console.WriteLine("no button does " + method + (arg == null ? "" : " " + arg));
    }

    static void Show()
    {
        Console.WriteLine($"{Engine.Scene}, time scale {Time.timeScale}");
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // Each component maps to a short description or to null; nulls are dropped below. A
            // Transform is described only when its rotation is not all zero.
            var seen = o.GetComponents<Component>().Select(c => c switch
            {
                Text text => $"\"{text.text}\"",
                Slider slider => "slider " + slider.value,
                Image image => "fill " + image.fillAmount,
                Button button => button.interactable ? "open" : "locked",
                AudioSource sound when sound.isPlaying => "playing",
                Camera => "camera at " + c.transform.position,
                Transform t when !t.rotation.eulerAngles.Equals(default(Vector3)) => "rotation " + t.rotation.eulerAngles,
                _ => null
            });
            Console.WriteLine("  " + string.Join(", ", seen.Where(s => s != null).Prepend(o.name)));
        }
        // Pairs appear in the order Engine.Prefs yields them.
        Console.WriteLine("prefs: " + string.Join(", ", Engine.Prefs.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    static GameObject Find(string name) => Active(o => o.name == name, "object " + name);
    static GameObject Bike() => Active(o => o.tag == "Player", "bike");

    /// <summary>
    /// The first match in Engine.Objects order wins; the ArgumentException is one of the types Run
    /// prints.
    /// </summary>
    static GameObject Active(Func<GameObject, bool> match, string what) =>
        Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && match(o)) ?? throw new ArgumentException("no active " + what);
}
