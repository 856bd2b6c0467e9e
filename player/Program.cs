// The engine's main loop as a console program: `dotnet run --project player -- SCENE [--server]`, then typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main reads commands from standard input and Run turns each into simulated input or a query.
/// Frame advances the runtime one fixed step and loads any level requested during it.
/// </summary>
public static class Program
{
    /// <summary>Seconds per frame.</summary>
    public const float Step = 1f / 30f;

    /// <summary>
    /// Any argument other than --server is taken as the scene name, so with several the last one
    /// wins. Without a scene it returns 2 after a usage line; otherwise it returns 0, even when the
    /// scene cannot be loaded.
    /// </summary>
    public static int Main(string[] args)
    {
        string scene = null;
        bool server = false;
        foreach (string arg in args)
        {
            if (arg == "--server") server = true;
            else scene = arg;
        }
        if (scene == null)
        {
            Console.Error.WriteLine("usage: player SCENE [--server]");
            return 2;
        }

        // Scenes.Load silences this output while building a scene and restores it afterwards.
        Runtime.Output = Console.WriteLine;
        HighscoreServer highscores = null;
        if (server)
        {
            // Port 8642 matches the default base address HSController uses when HIGHSCORE_URL is
            // unset.
            highscores = new HighscoreServer(8642);
            highscores.Start();
        }
        // The finally stops the highscore server however the loop ends: at end of input, on a
        // false from Run, or through an exception from the first load.
        try
        {
            // An unknown first scene prints its message and ends the program before any command is
            // read.
            if (!Scenes.Load(scene))
                return 0;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Run(line.Trim()))
                    break;
            }
        }
        finally
        {
            if (highscores != null)
                highscores.Stop();
        }
        return 0;
    }

    /// <summary>Runs one typed command; false when the program should stop.</summary>
    public static bool Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#"))
            return true;
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A null separator splits on any whitespace. arg keeps the rest of the line after the
        // first word with its inner spacing, so typed text or a path stays whole. arg is null when
        // the line has one word.
        string arg = words.Length > 1 ? line.Substring(words[0].Length).Trim() : null;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Rounds up to whole frames, with slack so float error adds no extra frame.
                    // wait 1 gives about 30, minus 0.001, so 30 frames; wait 0.05 gives 1.5, so 2
                    // frames. Zero or a negative time runs no frame, and a missing time throws
                    // into the catch below.
                    int frames = (int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / Step - 0.001);
                    for (int i = 0; i < frames; i++)
                        if (!Frame()) return false;
                    return true;
                case "press":
                    // Each input command applies its change and then runs exactly one frame, so
                    // the scripts see it.
                    Press(arg);
                    return Frame();
                case "key":
                    Input.Press(Key(arg));
                    return Frame();
                case "hold":
                    Input.Hold(Key(arg));
                    return Frame();
                case "release":
                    Input.Release(Key(arg));
                    return Frame();
                case "mouse":
                    // Fewer than two numbers index past the word array, and that error is printed
                    // by the catch.
                    Input.MoveMouse(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    return Frame();
                case "mousedown":
                case "mouseup":
                    // Only mouse button 0 is driven: mousedown sets it and mouseup clears it.
                    Input.SetMouseButton(0, words[0] == "mousedown");
                    return Frame();
                case "hit":
                    Hit(arg);
                    return Frame();
                case "select":
                    Select(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
                    return Frame();
                case "type":
                    TypeText(arg ?? "");
                    return Frame();
                // show and load run no frame. The result of load is ignored, so a bad scene name
                // here keeps the program running.
                case "show":
                    Show();
                    return true;
                case "load":
                    Scenes.Load(arg);
                    return true;
                default:
                    Runtime.Print("unknown command: " + line);
                    return true;
            }
        }
        catch (Exception e)
        {
            // Methods invoked through reflection (press, hit) wrap the script's exception, so it
            // is unwrapped to print the script's own error. Any error keeps the loop going.
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Runtime.Print("error: " + e.GetType().Name + ": " + e.Message);
            return true;
        }
    }

    static KeyCode Key(string name)
    {
        // Key names match KeyCode members ignoring case; an unknown name throws and Run reports
        // it.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>Runs one frame, then loads a level asked for during it; false when the program should stop.</summary>
    static bool Frame()
    {
        Runtime.Frame(Step);
        // PendingLevel is cleared before loading, so a level requested while the new scene
        // activates stays set for a later frame.
        if (Runtime.PendingLevel != null)
        {
            string level = Runtime.PendingLevel;
            Runtime.PendingLevel = null;
            // A level with no scene script here ends the program.
            if (!Scenes.Load(level))
                return false;
        }
        return !Runtime.QuitRequested;
    }

    // What a UI button does: the method on the first scene script that has it; an IEnumerator runs as a coroutine.
    static void Press(string method)
    {
        // Scripts are tried in order, and only a parameterless instance method matches, public or
        // not. Only the first script that has the method is called.
        foreach (MonoBehaviour script in Scenes.Scripts)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                                                         null, Type.EmptyTypes, null);
            if (info == null)
                continue;
            // A returned IEnumerator runs as a coroutine on that script, so its steps span later
            // frames; other return values are dropped.
            var routine = info.Invoke(script, null) as IEnumerator;
            if (routine != null)
                script.StartCoroutine(routine);
            return;
        }
        Runtime.Print("no " + method + " on the scene's script");
    }

    // A tap on item INDEX (0 = first) of the scene script's UIScrollList field LIST: it becomes the list's SelectedItem.
    static void Select(string list, int index)
    {
        foreach (MonoBehaviour script in Scenes.Scripts)
        {
            // GetField without flags sees only public instance fields. A script lacking the field,
            // or holding something other than a UIScrollList, is passed over.
            FieldInfo field = script.GetType().GetField(list);
            var scrollList = field == null ? null : field.GetValue(script) as UIScrollList;
            if (scrollList == null)
                continue;
            // An out-of-range index prints a message but still returns, so later scripts are not
            // searched.
            if (index < 0 || index >= scrollList.items.Count)
                Runtime.Print("no item " + index + " in " + list);
            else
                scrollList.SelectedItem = scrollList.items[index];
            return;
        }
        Runtime.Print("no list " + list + " on the scene's script");
    }

    // Typing on the keyboard: the text goes into the first text field shown.
    static void TypeText(string text)
    {
        // Objects come roots first, depth first, and an inactive one is skipped even when it has
        // the component.
        foreach (GameObject go in All())
        {
            var field = go.transform.GetComponent("UITextField") as UITextField;
            if (field != null && go.activeInHierarchy)
            {
                field.Text = text;
                return;
            }
        }
        Runtime.Print("no text field shown");
    }

    // The physics reports that the flying projectile touched the object at PATH.
    static void Hit(string path)
    {
        GameObject target = Find(path);
        if (target == null)
        {
            Runtime.Print("no object " + path);
            return;
        }
        // The engine's physics lets nothing touch an inactive object or a disabled collider.
        bool active = target.activeInHierarchy;
        // A missing collider does not block the hit; only a present but disabled one does.
        var collider = (Collider)target.transform.GetComponent("Collider");
        if (!active || (collider != null && !collider.enabled))
        {
            Runtime.Print("cannot hit " + path + ": " + (active ? "its collider is disabled" : "it is inactive"));
            return;
        }
        // Only the first active object carrying a projectile script, in the order of All, gets the
        // call, with a Collision naming the target.
        List<MethodInfo> projectiles = Projectiles();
        foreach (GameObject go in All())
        {
            if (!go.activeInHierarchy)
                continue;
            foreach (MethodInfo onHit in projectiles)
            {
                // Projectile scripts are looked up on the object by their class name.
                Component projectile = go.transform.GetComponent(onHit.DeclaringType.Name);
                if (projectile != null)
                {
                    onHit.Invoke(projectile, new object[] { new Collision(target) });
                    return;
                }
            }
        }
        Runtime.Print("nothing is flying");
    }

    // A path from a root object ("Zombie/Parts/zombie_head_angle1"), or an object's name; active objects first.
    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = null;
        foreach (GameObject root in Runtime.Roots.ToArray())
        {
            // A root matches by its name or by that name plus (Clone). The remaining path walks
            // direct children by exact name. Among several matches the last active one wins, or
            // else the first.
            if (root == null || (root.name != names[0] && root.name != names[0] + "(Clone)"))
                continue;
            Transform at = root.transform;
            for (int i = 1; i < names.Length && at != null; i++)
                at = Child(at, names[i]);
            if (at != null && (found == null || at.gameObject.activeInHierarchy))
                found = at.gameObject;
        }
        if (found != null)
            return found;
        // The fallback accepts any object at any depth whose own name equals the whole path, with
        // the same preference for active objects.
        foreach (GameObject go in All())
            if (go.name == path && (found == null || go.activeInHierarchy))
                found = go;
        return found;
    }

    static Transform Child(Transform parent, string name)
    {
        // Only direct children are searched, and the first with the name is returned.
        foreach (Transform child in parent)
            if (child.name == name)
                return child;
        return null;
    }

    // Every live object, roots first, depth first.
    static List<GameObject> All()
    {
        var all = new List<GameObject>();
        foreach (GameObject root in Runtime.Roots.ToArray())
            if (root != null)
                Add(all, root.transform);
        return all;
    }

    static void Add(List<GameObject> all, Transform t)
    {
        // Pre-order recursion: a parent is added before its children, in child order.
        all.Add(t.gameObject);
        foreach (Transform child in t)
            Add(all, child);
    }

    // OnCollisionEnter of the project's projectile scripts (class name ending in "Collider").
    static List<MethodInfo> Projectiles()
    {
        var found = new List<MethodInfo>();
        // Scans the assembly holding ZGGame for Component types whose names end in Collider and
        // that have an instance OnCollisionEnter.
        foreach (Type type in typeof(ZGGame).Assembly.GetTypes())
        {
            MethodInfo onHit = type.GetMethod("OnCollisionEnter", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (typeof(Component).IsAssignableFrom(type) && type.Name.EndsWith("Collider") && onHit != null)
                found.Add(onHit);
        }
        return found;
    }

    // The scene as a player sees it: each active object by its path, then the scene script's state.
    static void Show()
    {
        // Only objects with activeSelf set are listed, so an inactive object hides its whole
        // subtree.
        foreach (GameObject root in Runtime.Roots.ToArray())
            if (root != null && root.activeSelf)
                ShowObject(root.transform, root.name);
        foreach (MonoBehaviour script in Scenes.Scripts)
            ShowState(script);
    }

    static void ShowObject(Transform t, string path)
    {
        var label = t.GetComponent("SpriteText") as SpriteText;
        // Any SpriteText text follows the slash path, with newlines written as \n so each object
        // stays on one line.
        Runtime.Print("object " + path + (label != null && !string.IsNullOrEmpty(label.Text) ? ": " + label.Text.Replace("\n", "\\n") : ""));
        foreach (Transform child in t)
            if (child.gameObject.activeSelf)
                ShowObject(child, path + "/" + child.name);
    }

    // Each int field m_iXxx is named by the constant Xxx_* of the same value (m_iState 3 -> "state MainMenu").
    static void ShowState(MonoBehaviour script)
    {
        const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic;
        foreach (FieldInfo field in script.GetType().GetFields(any | BindingFlags.Instance))
        {
            // Only int fields named m_i plus at least one more character count; m_iMode, for
            // example, looks for constants starting with Mode_.
            if (field.FieldType != typeof(int) || !field.Name.StartsWith("m_i") || field.Name.Length < 4)
                continue;
            string prefix = field.Name.Substring(3) + "_";
            object value = field.GetValue(script);
            // FlattenHierarchy also admits public and protected static constants of base classes.
            // A value with no matching constant prints nothing.
            foreach (FieldInfo constant in script.GetType().GetFields(any | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                if (constant.FieldType == typeof(int) && constant.Name.StartsWith(prefix) && value.Equals(constant.GetValue(null)))
                {
                    Runtime.Print(prefix.TrimEnd('_').ToLowerInvariant() + " " + constant.Name.Substring(prefix.Length));
                    // Only the first matching constant is printed.
                    break;
                }
            }
        }
    }
}
