// The example: does the engine's part for the game's scripts. It builds the scenes (Scenes.cs), starts at
// Splash, runs the frames and turns the commands typed on standard input into clicks, touches and joins.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each typed line is one command: its first word picks the action, the rest are its arguments, and
/// runs of spaces count as one.
/// </summary>
public static class Program
{
    /// <summary>
    /// Reads until input ends or a quit has set Engine.quitting; between lines no time passes, so
    /// time moves only through wait and the one frame that each action command costs.
    /// </summary>
    public static void Main()
    {
        Begin();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Starts the game at Splash and runs its first frame and the main menu's.</summary>
    public static void Begin()
    {
        Scenes.Register();
        Engine.Load("Splash");
        // A scene load asked for during a frame happens at that frame's end, so this second frame
        // is the first one of whatever Splash loaded.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames of Time.frame: wait 1 gives 1 / (1/30) = 30 frames,
                // wait 0 gives none, and a quit stops the loop early.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Time.frame); i > 0 && !Engine.quitting; i--) Engine.Frame();
                break;
            // Runs at once, between frames, so no time passes; with no argument it lists the
            // scene, otherwise the named object's components.
            case "show": Try(line, () => Show(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null)); break;
            case "quit": Application.Quit(); break;
            // Other commands run as the input step of one new frame, after Start and before
            // Update; any error is printed, and the loop goes on.
            default: Engine.Frame(() => Try(line, () => Act(words))); break;
        }
    }

    static void Act(string[] words)
    {
        switch (words[0])
        {
            case "click": Click(words[1], words.ElementAtOrDefault(2)); break;
            case "text": Find(words[1]).GetComponent<Text>().text = string.Join(" ", words.Skip(2)); break;
            case "press": foreach (var h in Find(words[1]).GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData()); break;
            case "release": foreach (var h in Find(words[1]).GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData()); break;
            // The values stay in Input.axes for every later frame until the next axis command.
            case "axis": Input.axes["Horizontal"] = float.Parse(words[1]); Input.axes["Vertical"] = float.Parse(words[2]); break;
            // Each script on the first object hears OnTriggerEnter with the second object's
            // Collider, which is null if that object has none.
            case "touch": foreach (var s in Find(words[1]).GetComponents<MonoBehaviour>()) Engine.Send(s, "OnTriggerEnter", Find(words[2]).GetComponent<Collider>()); break;
            case "move": Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4])); break;
            case "join": PhotonNetwork.SecondDeviceJoin(words[1], "_Ninja_Custom"); break;
            case "leave": PhotonNetwork.SecondDeviceLeave(); break;
            case "background": Engine.Broadcast("OnApplicationPause", true); break;
            case "foreground": Engine.Broadcast("OnApplicationPause", false); break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static void Try(string line, Action action)
    {
        try { action(); }
        catch (Exception e) { Console.WriteLine($"cannot do '{line}': {e.Message}"); }
    }

    /// <summary>An object by name, an active one first.</summary>
    public static GameObject Find(string name) =>
        Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
        ?? throw new ArgumentException("no object named " + name);

    /// <summary>A UI button: the public method of that name on the first active script that has it.</summary>
    static void Click(string method, string arg)
    {
        // Scripts lists scripts on objects active in the hierarchy, in creation order, so the
        // first match wins; DeclaredOnly skips methods a script only inherits.
        foreach (var script in Engine.Scripts())
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            // Every parameter gets the same second word converted to its type, so "3" becomes int
            // 3; a value-type parameter with no second word fails in ChangeType, and Try prints
            // that.
            Engine.Send(script, method, m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
            return;
        }
        Console.WriteLine("no active script has " + method);
    }

    static void Show(string name)
    {
        if (name == null)
        {
            Console.WriteLine($"scene {Application.loadedLevelName}, time scale {Time.timeScale}");
            foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) Console.WriteLine("  " + o.name + Describe(o));
            return;
        }
        foreach (var c in Find(name).GetComponents<Component>())
        {
            var type = c.GetType();
            // Fields include inherited ones such as name and enabled, but properties only count if
            // the component's own class declares them, so Component's gameObject, transform and
            // tag are left out.
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " = " + Format(f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + " = " + Format(p.GetValue(c))));
            Console.WriteLine($"  {type.Name}: {string.Join(", ", values)}");
        }
    }

    static string Describe(GameObject o)
    {
        var parts = "";
        if (o.GetComponent<Text>() is Text text) parts += $" text \"{text.text}\"";
        if (o.GetComponent<Image>() is Image image) parts += $" image {Format(image.sprite)} {image.color} fill {image.fillAmount}{(image.enabled ? "" : " hidden")}";
        if (o.GetComponent<Slider>() is Slider slider) parts += $" slider {slider.value}/{slider.maxValue}";
        if (o.GetComponent<Button>() is Button button) parts += button.enabled ? " button" : " button disabled";
        return parts;
    }

    /// <summary>
    /// Order matters: strings match before IEnumerable, so they are not split into characters, and
    /// a destroyed Unity object prints null because its bool conversion is false.
    /// </summary>
    static string Format(object value) => value switch
    {
        UnityEngine.Object o => o ? o.name : "null",
        string s => s,
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        null => "null",
        _ => value.ToString(),
    };
}
