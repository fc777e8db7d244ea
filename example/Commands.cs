// The example's commands: the player's and the world's side of Unity (time, taps, drags, finger
// touches, contacts, speeds) read as text lines, with scene loads and sounds printed as they happen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every command shares this static state: output is the writer given to the latest Begin or Run,
/// and the scene and sound handlers print to it, so their lines land in the same stream as the
/// command that caused them.
/// </summary>
public static class Commands
{
    static TextWriter output = Console.Out;
    /// <summary>
    /// Where the last touch went down; lift releases there, and it is (0, 0) until a touch follows
    /// Begin.
    /// </summary>
    static Vector2 finger;

    // Registers the scenes and assets, prints scene loads and sounds to output, loads "Start".
    public static void Begin(TextWriter output)
    {
        Commands.output = output;
        finger = Vector2.zero;
        // Removing before adding leaves one subscription each when Begin runs again, so no scene
        // or sound line prints twice.
        SceneManager.sceneLoaded -= SceneLoaded;
        SceneManager.sceneLoaded += SceneLoaded;
        Host.SoundPlayed -= SoundPlayed;
        Host.SoundPlayed += SoundPlayed;
        Scenes.Register();
        SceneManager.LoadScene("Start");
    }

    static void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        output.WriteLine("scene " + scene.name);
    }

    static void SoundPlayed(AudioSource source)
    {
        output.WriteLine("sound " + Text(source.clip));
    }

    // Runs one command line and prints what it did; returns false for "quit".
    public static bool Run(string line, TextWriter output)
    {
        Commands.output = output;
        // A null separator splits at any whitespace and empty entries are dropped, so "  wait   2
        // " gives [wait, 2] and a blank line prints nothing.
        string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        try
        {
            switch (a[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Host.Advance(Num(a, 1));
                    output.WriteLine("time " + F(Time.time));
                    break;
                case "click":
                {
                    GameObject go = Find(a, 1);
                    UICamera.Tap(go);
                    output.WriteLine("clicked " + go.name);
                    break;
                }
                case "drag":
                {
                    // The number is read before the name is cut out, so with only the command word
                    // Num(a, 0) fails with number expected before a segment of negative length is
                    // built. The name is every word between, so "drag Car1 -9" drags Car1 and
                    // "drag 5" reports a missing name.
                    float dx = Num(a, a.Length - 1);
                    GameObject go = Find(new ArraySegment<string>(a, 0, a.Length - 1).ToArray(), 1);
                    // Five equal moves with a Host.Step after each, e.g. dx -9 gives five moves of
                    // -1.8, between a press and a release.
                    const int steps = 5;
                    UICamera.Press(go, true);
                    for (int i = 0; i < steps; i++)
                    {
                        UICamera.Drag(go, new Vector2(dx / steps, 0));
                        Host.Step();
                    }
                    UICamera.DragEnd(go);
                    UICamera.Press(go, false);
                    output.WriteLine("dragged " + go.name + " by " + F(dx) + ", now at " + Text(go.transform.position));
                    break;
                }
                case "touch":
                {
                    Vector2 at = new Vector2(Num(a, 1), Num(a, 2));
                    // With only the two coordinates, as in "touch 3 4", the object is Background.
                    GameObject go = Find(a, 3, "Background");
                    UICamera.currentObject = go;
                    finger = at;
                    FingerGestures.FingerDown(at);
                    output.WriteLine("touch " + Text(at) + " on " + go.name);
                    break;
                }
                case "lift":
                    // lift takes no arguments and releases at the point stored by the last touch.
                    FingerGestures.FingerUp(finger);
                    output.WriteLine("lift " + Text(finger));
                    break;
                case "enter":
                case "exit":
                {
                    // The first name is one word and the second takes the rest of the line. Both
                    // colliders are fetched before any contact is sent, so "enter Finish Car1"
                    // reports Car1 touches Finish, and a missing collider sends nothing.
                    Collider2D first = Collider(Find(a, 1, null, false)), second = Collider(Find(a, 2));
                    if (a[0] == "enter") Host.BeginContact(first, second);
                    else Host.EndContact(first, second);
                    output.WriteLine(second.name + (a[0] == "enter" ? " touches " : " leaves ") + first.name);
                    break;
                }
                case "speed":
                {
                    // The last two words are x and y, read before the name between them is cut,
                    // e.g. "speed Car1 3 0" sets (3, 0).
                    Vector2 v = new Vector2(Num(a, a.Length - 2), Num(a, a.Length - 1));
                    GameObject go = Find(new ArraySegment<string>(a, 0, a.Length - 2).ToArray(), 1);
                    Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                    if (body == null) throw new CommandError(go.name + " has no body");
                    body.velocity = v;
                    output.WriteLine(go.name + " speed " + Text(body.velocity));
                    break;
                }
                case "show":
                    Show(Find(a, 1), output);
                    break;
                default:
                    output.WriteLine("error: unknown command " + a[0] + " (wait, click, drag, touch, lift, enter, exit, speed, show, quit)");
                    break;
            }
        }
        catch (Exception e)
        {
            // A CommandError shows only its message; any other exception, such as one thrown
            // inside a game script during the command, is prefixed by its type name. Either way
            // true is returned, so the session goes on.
            output.WriteLine("error: " + (e is CommandError ? "" : e.GetType().Name + ": ") + e.Message);
        }
        return true;
    }

    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    static float Num(string[] a, int i)
    {
        float v;
        // Index 0 is the command word, so i < 1 fails like an index past the end; the invariant
        // culture reads "2.5" the same in any locale.
        if (i < 1 || i >= a.Length || !float.TryParse(a[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            throw new CommandError(a[0] + ": number expected");
        return v;
    }

    // The object named at a[i] (a name that ends the line may hold spaces: "Main Camera"), or else
    // the first one with that tag.
    static GameObject Find(string[] a, int i, string fallback = null, bool last = true)
    {
        // With last set, every word from i on is joined with single spaces; otherwise only a[i] is
        // taken. Past the end the fallback is used, and a null fallback makes the name required.
        string name = i >= a.Length ? fallback : last ? string.Join(" ", a, i, a.Length - i) : a[i];
        if (name == null) throw new CommandError(a[0] + ": object name expected");
        GameObject go = GameObject.Find(name);
        if (go == null) go = GameObject.FindGameObjectWithTag(name);     // e.g. "AutoPlayer": a rival
        if (go == null) throw new CommandError("no object " + name);
        return go;
    }

    static Collider2D Collider(GameObject go)
    {
        Collider2D c = go.GetComponent<Collider2D>();
        if (c == null) throw new CommandError(go.name + " has no collider");
        return c;
    }

    // The object's place, then each component with its public fields (and, for the engine's and
    // plug-ins' components, their own public properties), one line each.
    static void Show(GameObject go, TextWriter o)
    {
        Transform t = go.transform;
        o.WriteLine(go.name + ": position " + Text(t.position) + " angle " + F(t.eulerAngles.z) + " scale " + Text(t.localScale)
            + " tag " + go.tag + " layer " + go.layer + (go.activeInHierarchy ? "" : " inactive")
            + (t.parent != null ? " parent " + t.parent.name : ""));
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            var parts = new List<string>();
            if (c is Behaviour) parts.Add("enabled=" + ((Behaviour)c).enabled);
            Type type = c.GetType();
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                parts.Add(f.Name + "=" + Text(f.GetValue(c)));
            // Properties are listed only for types from Component's own assembly; types from any
            // other assembly show their public fields alone.
            if (type.Assembly == typeof(Component).Assembly)
            {
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    Type d = p.DeclaringType;
                    // GetProperties includes inherited ones; those declared on Object, Component,
                    // Behaviour or MonoBehaviour (name, tag, gameObject, enabled and the like) are
                    // dropped, as are write-only properties and indexers, which need an argument.
                    if (!p.CanRead || p.GetIndexParameters().Length > 0 || d == typeof(UnityEngine.Object)
                        || d == typeof(Component) || d == typeof(Behaviour) || d == typeof(MonoBehaviour)) continue;
                    object v;
                    // A getter that throws is left out rather than ending the listing.
                    try { v = p.GetValue(c); } catch { continue; }
                    parts.Add(p.Name + "=" + Text(v));
                }
            }
            o.WriteLine("  " + type.Name + ": " + string.Join(", ", parts));
        }
    }

    static string F(float v)
    {
        // At most two decimals, none when whole, always with a dot: 1.5 gives 1.5, 2 gives 2,
        // 3.14159 gives 3.14.
        return v.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Text(object v)
    {
        if (v == null) return "null";
        // Unity's overloaded == makes a destroyed object compare equal to null, so it prints null
        // too; an object with an empty name shows its type name.
        if (v is UnityEngine.Object)
        {
            var obj = (UnityEngine.Object)v;
            return obj == null ? "null" : string.IsNullOrEmpty(obj.name) ? obj.GetType().Name : obj.name;
        }
        if (v is float) return F((float)v);
        if (v is Vector3) { var p = (Vector3)v; return "(" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")"; }
        if (v is Vector2) { var p = (Vector2)v; return "(" + F(p.x) + ", " + F(p.y) + ")"; }
        if (v is Color) { var c = (Color)v; return "rgba(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }
        if (v is Quaternion) return "z " + F(((Quaternion)v).eulerAngles.z);
        // A string is a sequence of chars and is kept whole; other collections print their items
        // through Text, space-separated, e.g. a wheel array gives [WheelLeft WheelRight].
        if (v is IEnumerable && !(v is string))
        {
            var items = new List<string>();
            foreach (object item in (IEnumerable)v) items.Add(Text(item));
            return "[" + string.Join(" ", items) + "]";
        }
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
