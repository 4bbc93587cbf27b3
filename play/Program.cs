// The console program that does the engine's part: it starts the game at scene 0, then turns each
// typed command into a button click, a key press, a trigger contact or frames of play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input in place of the engine's own loop. Boot resets the game's
/// statics and starts scene 0, and Main then passes each line to Run until input ends or
/// Engine.quit is set. Run takes the first word as the command and the rest as its argument.
/// Clicks, key presses and touches advance play through Step, which runs a second frame when the
/// first one loaded a scene. Show and Print report the shown tree or one object's fields, with
/// values formatted by Describe.
/// </summary>
public static class Game
{
    static void Main()
    {
        Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Writable statics of the game's assemblies with the values they held on the first Boot; every
    /// later Boot restores from this snapshot.
    /// </summary>
    static Dictionary<FieldInfo, object> firstValues;

    /// <summary>Starts the game as a new process does: every static back to its first value (a new
    /// empty collection where it held one), then scene 0.</summary>
    public static void Boot()
    {
        var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // Open generic types are skipped because their statics can't be read, and const and
        // readonly fields are skipped because they can't be set.
        firstValues ??= new[] { typeof(Engine), typeof(BallsSelection) }.SelectMany(t => t.Assembly.GetTypes())
            .Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(flags))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in firstValues)
            field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
        // The reset returned BuildScene to its snapshot value, so it is set again before any scene
        // is loaded.
        Engine.BuildScene = Scenes.Build;
        Engine.Load(0);
        // This frame lets scene 0's Start methods run before the first command is read.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Splitting dropped runs of spaces, so "click Free   Coins" gives the argument "Free
        // Coins". With only the command word, the argument is null.
        string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
        switch (words[0])
        {
            case "click":
                var button = Named(arg)?.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no button " + arg);
                else if (!button.Click())
                    Console.WriteLine(arg + " can't be clicked");
                else
                    Step();
                break;
            // A key name that KeyCode can't parse falls through to the help text. "key Space 3"
            // holds Space for three frames and steps three times, stopping early once the game
            // quits.
            case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key):
                int frames = words.Length > 2 && int.TryParse(words[2], out int count) ? count : 1;
                Engine.Hold(key, frames);
                for (int i = 0; i < frames && !Engine.quit; i++)
                    Step();
                break;
            case "touch" when arg != null:
                // The last word is the tag, and any words before it name the object, which is
                // looked up among shown objects only. "touch Coin" makes Sphere touch the first
                // shown object tagged Coin.
                Touch(GameObject.Find(words.Length > 2 ? string.Join(" ", words[1..^1]) : "Sphere"), words[^1]);
                break;
            case "wait" when double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds):
                // Seconds become frames at 60 per second, rounded, so "wait 0.5" runs 30 frames.
                // These are plain frames, so a scene load counts as one of them.
                for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++)
                    Engine.Frame();
                break;
            case "show":
                Show(arg);
                break;
            default:
                Console.WriteLine("commands: click NAME, key KEY [FRAMES], touch [OBJECT] TAG, wait SECONDS, show [NAME]");
                break;
        }
    }

    /// <summary>The object called name, a shown one before a hidden one.</summary>
    public static GameObject Named(string name) => Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    // One frame, and one more when a scene was loaded, so that the new scene has started.
    static void Step()
    {
        if (Engine.Frame())
            Engine.Frame();
    }

    static void Touch(GameObject obj, string tag)
    {
        var other = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag && o != obj);
        if (obj == null || other == null)
        {
            Console.WriteLine("nothing tagged " + tag + " is active");
            return;
        }
        // Enter and Exit are both sent, each side to the other, so a script sees a whole contact
        // within one command. A side with no Collider is handed null.
        foreach (var message in new[] { "OnTriggerEnter", "OnTriggerExit" })
        {
            obj.SendMessage(message, other.GetComponent<Collider>());
            other.SendMessage(message, obj.GetComponent<Collider>());
        }
        Step();
    }

    static void Show(string name)
    {
        if (name == null)
        {
            Console.WriteLine($"scene {Application.loadedLevel}, volume {AudioListener.volume}");
            foreach (var root in Engine.Objects.Where(o => o.transform.parent == null))
                Print(root, "");
            return;
        }
        var obj = Named(name);
        if (obj == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine($"{obj.name}: position {obj.transform.position}, rotation {obj.transform.rotation}, {(obj.activeInHierarchy ? "shown" : "hidden")}");
        foreach (var component in obj.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine($"  {component.GetType().Name}: " + string.Join(", ", component.GetType().GetFields()
                .Where(f => f.DeclaringType != typeof(UnityEngine.Object) && !f.FieldType.IsSubclassOf(typeof(Delegate))).Select(f => f.Name + " " + Describe(f.GetValue(component)))));
    }

    static void Print(GameObject obj, string indent)
    {
        // A hidden object is left out together with all its children.
        if (!obj.activeSelf)
            return;
        string line = indent + obj.name;
        if (obj.GetComponent<Text>() is Text text)
            line += $" \"{text.text}\"";
        if (obj.GetComponent<Button>() is Button button)
            line += button.interactable ? " [button]" : " [button, not interactable]";
        if (obj.GetComponent<Image>() is Image image)
            line += $" [image {Describe(image.sprite)}, fill {image.fillAmount:0.##}]";
        if (obj.GetComponent<Animation>() is Animation animation && animation.isPlaying)
            line += animation.clip ? $" [animation {animation.clip.name} played]" : " [animation played]";
        Console.WriteLine(line);
        foreach (Transform child in obj.transform)
            Print(child.gameObject, indent + "  ");
    }

    /// <summary>
    /// The string case comes before IEnumerable because a string is also a sequence and would
    /// otherwise print as characters. A destroyed object tests false and prints as none, and a
    /// component prints as its object's name.
    /// </summary>
    static string Describe(object value) => value switch
    {
        Material material => "texture " + Describe(material.mainTexture),
        UnityEngine.Object o => o ? (o as Component)?.gameObject.name ?? o.name : "none",
        null => "none",
        string s => '"' + s + '"',
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]",
        _ => value.ToString(),
    };
}
