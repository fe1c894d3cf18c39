// The start: the host's part that Unity's player does. It registers the scenes, loads Splash, runs
// frames and takes a player's taps and keys as commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: wait S | call Type.Method [arg] | key NAME | axis NAME VALUE | swipe X1 X2 | show | prefs";

    public static void Main(string[] args)
    {
        // Setting PrefsFile clears prefs and reloads them from the file if it exists, so it comes
        // before the first scene is built, whose Awake calls may read them.
        Engine.PrefsFile = args.Length > 0 ? args[0] : "game.prefs";
        // Register must come before Load, because Load builds the scene by looking up its name and
        // throws for a name that is not registered.
        Scenes.Register();
        Engine.Load("Splash");
        Console.WriteLine(Help);
        string line;
        // The loop ends at the end of standard input or once Engine.quit is set; Run also stops
        // stepping when quit is set.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // A failing command only prints its message. A method invoked through reflection wraps
            // what it throws, hence the InnerException.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Command(string line)
    {
        // Empty words are dropped, so repeated spaces do no harm. A blank line gives an empty
        // array, which case null ignores.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null: break;
            // Run rounds the seconds to whole 0.02 s frames: wait 1 runs 50 frames, while wait
            // 0.01 gives 0.5, which Math.Round rounds to even, 0, so no frame runs.
            case "wait": Engine.Run(Number(w[1])); break;
            case "call": Call(w[1], w.Length > 2 ? w[2] : null); Engine.Step(); break;
            // Step clears keys at the end of its frame, so a pressed key is down for exactly that
            // one frame; an unknown key name makes Enum.Parse throw.
            case "key": Engine.Press(Enum.Parse<KeyCode>(w[1])); Engine.Step(); break;
            // No frame runs here, and Step never clears axes, so the value holds for every later
            // frame until it is set again.
            case "axis": Engine.SetAxis(w[1], Number(w[2])); break;
            case "swipe":
                // Step also clears touches, so each touch lasts one frame. For example, swipe 300
                // 100 gives Began at x 300 in one frame and Ended at x 100 in the next, a move of
                // 200 to the left.
                Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(Number(w[1]), 0) });
                Engine.Step();
                Engine.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(Number(w[2]), 0) });
                Engine.Step();
                break;
            case "show": Console.Write(Show()); break;
            case "prefs": foreach (var p in Engine.prefs) Console.WriteLine(p.Key + " = " + p.Value); break;
            default: Console.WriteLine(Help); break;
        }
    }

    /// <summary>
    /// The invariant culture makes the decimal point a dot whatever the machine's locale is.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>What a button or an event trigger does: the method on the active object holding the type.
    /// A method without parameters may be given the tapped button's name.</summary>
    static void Call(string target, string arg)
    {
        // As Unity's event system: no tap reaches a button that is locked or not on the screen.
        var tapped = arg == null ? null : Engine.Objects.FirstOrDefault(o => o.name == arg && o.GetComponent<Button>());
        // tapped is null when no argument is given or when no object with a Button has that name,
        // and then the call goes ahead unchecked.
        if (tapped && !(tapped.GetComponent<Button>().interactable && Visible(tapped)))
        {
            // Visibility is tested first, so a button that is both hidden and locked is reported
            // as not on the screen.
            Console.WriteLine(arg + (Visible(tapped) ? " is locked" : " is not on the screen") + ": nothing happens");
            return;
        }
        var name = target.Split('.');
        var type = typeof(GamePlay).Assembly.GetType(name[0]) ?? throw new Exception("no script " + name[0]);
        var script = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
            ?? throw new Exception("no active " + name[0]);
        // Type.GetMethod(string) finds public methods only and throws AmbiguousMatchException when
        // the name is overloaded.
        var method = type.GetMethod(name[1]) ?? throw new Exception("no method " + target);
        // Every parameter is parsed from the same argument. A method without parameters ignores
        // it, so there it only names the tapped button.
        method.Invoke(script, method.GetParameters().Select(p => Parse(p, arg)).ToArray());
    }

    static object Parse(ParameterInfo p, string arg)
    {
        var t = p.ParameterType;
        var named = arg == null ? null : Engine.Objects.FirstOrDefault(o => o.name == arg);
        // Event data is built even without an argument, with selectedObject null when no object
        // has that name.
        if (t == typeof(BaseEventData)) return new BaseEventData { selectedObject = named };
        if (arg == null) return p.HasDefaultValue ? p.DefaultValue : null;
        if (t == typeof(int)) return int.Parse(arg);
        if (t == typeof(float)) return Number(arg);
        if (t.IsEnum) return Enum.Parse(t, arg);
        // Words are split on spaces, so a Vector2 is written x,y with no space: 3,4 gives (3, 4).
        if (t == typeof(Vector2)) return new Vector2(Number(arg.Split(',')[0]), Number(arg.Split(',')[1]));
        // If no object has that name, this throws and Main prints the error.
        if (t == typeof(Transform)) return named.transform;
        if (t == typeof(GameObject)) return named;
        return arg;
    }

    /// <summary>The screen stand-in: what a player would see.</summary>
    public static string Show()
    {
        var s = new StringBuilder($"scene {Application.loadedLevelName}, time scale {Time.timeScale}\n");
        foreach (var o in Engine.Objects.Where(Visible))
        {
            var canvas = o.GetComponent<Canvas>();
            if (canvas) s.AppendLine("canvas " + o.name);
            var text = o.GetComponent<Text>();
            if (text && text.enabled) s.AppendLine($"text {o.name}: {text.text}");
            var image = o.GetComponent<Image>();
            if (image && image.enabled) s.AppendLine($"image {o.name}: {(image.overrideSprite ? image.overrideSprite.name : "none")} {Size(o)}");
            var button = o.GetComponent<Button>();
            if (button && button.enabled) s.AppendLine($"button {o.name}: {(button.interactable ? "pressable" : "locked")}");
            var slider = o.GetComponent<Slider>();
            if (slider && slider.enabled) s.AppendLine($"slider {o.name}: {slider.value}");
        }
        foreach (var texture in Engine.drawn) s.AppendLine("gui " + texture.name);
        if (Camera.main) s.AppendLine("camera " + Camera.main.transform.position);
        if (ParkingTrigger.PlayerCar) s.AppendLine("lion " + ParkingTrigger.PlayerCar.transform.position);
        return s.ToString();
    }

    static string Size(GameObject o)
    {
        // Only objects built with a RectTransform can be sized this way; Scenes puts every Image
        // on such an object.
        var r = ((RectTransform)o.transform).rect;
        return $"{r.width:0}x{r.height:0}";
    }

    /// <summary>
    /// An active object still counts as hidden when a Canvas on it or on any ancestor is disabled,
    /// so disabling LionCanvas hides the Buy button beneath it.
    /// </summary>
    static bool Visible(GameObject o)
    {
        if (!o.activeInHierarchy) return false;
        for (var t = o.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c && !c.enabled) return false;
        return true;
    }
}
