// The host example: loads the menu, then runs one command a line from standard input until EOF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one parsed command per input line; most commands then advance the engine one fixed frame,
/// so each effect is processed before the next line is read.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per Engine.Frame call; wait turns seconds into frames with it, so wait 1 runs 50
    /// frames.
    /// </summary>
    const float Delta = 0.02f;
    /// <summary>
    /// Printed for an unknown command, and also when a command reads past its last token, because
    /// that raises the IndexOutOfRangeException caught in Main.
    /// </summary>
    const string Usage = "commands (quote names with spaces): wait <s> | click <obj[#n]> <Component|GameObject>.<Method> [arg] | stick <x> <y> | stick release"
        + " | drag <dx> <dy> | touch <a> <b> [enter|stay|exit] | spawn <prefab> <obj> | show [obj] | prefs";

    public static void Main()
    {
        // With the invariant culture, parsed and printed numbers, vectors included, use a dot as
        // the decimal separator on any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Gives Engine the builders for index 0 (Menu) and index 1 (Gameplay) before index 0 is
        // loaded.
        Scenes.Register();
        Application.LoadLevel(0);
        Step();
        Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A token is a quoted run without its quotes (group 1) or a run of non-space
            // characters (group 2), so click "Play Btn" Button.Press gives click, Play Btn and
            // Button.Press.
            string[] a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[m.Groups[1].Success ? 1 : 2].Value).ToArray();
            // Blank lines and lines whose first token starts with # are skipped with no echo and
            // no frame.
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            // A missing token prints Usage. Any other failure prints its message, using the inner
            // exception first so an error thrown inside a reflected method shows its own text. The
            // loop then reads the next line.
            try { Run(a); }
            catch (IndexOutOfRangeException) { Console.WriteLine(Usage); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    static void Step()
    {
        Engine.Frame(Delta);
    }

    /// <summary>
    /// show and prefs only print. click, stick, drag, touch and spawn each advance exactly one
    /// frame after they act.
    /// </summary>
    static void Run(string[] a)
    {
        switch (a[0])
        {
            case "wait":
                // The frame count is the duration divided by Delta, then rounded, so wait 1 gives
                // 50 frames; a zero or negative duration runs none.
                for (int i = (int)Math.Round(Num(a[1]) / Delta); i > 0; i--) Step();
                break;
            case "click":
                // Tokens after the method are joined with single spaces into one argument string.
                // With no such tokens, the method must take no parameters.
                Click(a[1], a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null);
                Step();
                break;
            case "stick":
                // Takes the first joystick among all engine objects. Gameplay builds one, Menu
                // builds none.
                var stick = Engine.Objects.Select(o => o.GetComponent<EasyJoystick>()).FirstOrDefault(j => j != null) ?? throw new Exception("no joystick in this scene");
                if (a[1] == "release") stick.Release();
                else stick.Touch(new Vector2(Num(a[1]), Num(a[2])));
                Step();
                break;
            case "drag":
                // dx and dy stay on the mouse axes for exactly one frame and are then zeroed, so
                // MouseLooking_TC, which adds the axes each Update, turns by dx and dy once.
                Input.SetAxis("Mouse X", Num(a[1]));
                Input.SetAxis("Mouse Y", Num(a[2]));
                Step();
                Input.SetAxis("Mouse X", 0);
                Input.SetAxis("Mouse Y", 0);
                break;
            case "touch":
                string kind = a.Length > 3 ? a[3] : "enter";
                // Any other kind is reported as a usage error through the exception Main catches
                // for missing tokens.
                if (kind != "enter" && kind != "stay" && kind != "exit") throw new IndexOutOfRangeException();
                string message = "OnCollision" + char.ToUpper(kind[0]) + kind.Substring(1);
                GameObject x = Find(a[1]), y = Find(a[2]);
                // Each object receives a Collision built from the other. DontRequireReceiver lets
                // an object with no handler ignore the message instead of failing.
                x.SendMessage(message, new Collision(y), SendMessageOptions.DontRequireReceiver);
                y.SendMessage(message, new Collision(x), SendMessageOptions.DontRequireReceiver);
                Step();
                break;
            case "spawn":
                GameObject prefab;
                // Prefabs holds only the entries registered by the current scene's builder,
                // because each builder clears it first. The error lists the names that are
                // available.
                if (!Scenes.Prefabs.TryGetValue(a[1], out prefab)) throw new Exception("no prefab " + a[1] + " (" + string.Join(", ", Scenes.Prefabs.Keys) + ")");
                // The copy is placed at the named object's world position with no rotation.
                var spawned = UnityEngine.Object.Instantiate(prefab, Find(a[2]).transform.position, Quaternion.identity);
                Console.WriteLine("spawned " + spawned.name);
                Step();
                break;
            case "show":
                if (a.Length > 1) ShowObject(Find(a[1]));
                else ShowUI();
                break;
            case "prefs":
                Console.Write(File.Exists("PlayerPrefs.txt") ? File.ReadAllText("PlayerPrefs.txt") : "(no prefs)\n");
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // "name#n" is the n-th object of that name; a plain name is the first that holds the component, if one is given.
    static GameObject Find(string spec, string component = null)
    {
        // A # suffix counts only when it comes after the first character and parses as an integer.
        // Guard#2 picks the second Guard, while #2 and Guard#x are used as whole names; a failed
        // TryParse leaves n at 0.
        int hash = spec.LastIndexOf('#'), n = 0;
        string name = hash > 0 && int.TryParse(spec.Substring(hash + 1), out n) ? spec.Substring(0, hash) : spec;
        var all = Engine.Objects.Where(o => o.name == name).ToList();
        if (all.Count == 0) throw new Exception("no object " + name);
        // n is 1-based, so Guard#3 fails with a count message when only two Guards exist.
        if (n > 0) return n <= all.Count ? all[n - 1] : throw new Exception("only " + all.Count + " objects named " + name);
        // A plain name prefers the first object that holds the requested component, which lets
        // click reach the right one of several objects with the same name. If none holds it, the
        // first object of that name is used. GameObject, or no component at all, accepts the first
        // object.
        return all.FirstOrDefault(o => component == null || component == "GameObject" || Comp(o, component) != null) ?? all[0];
    }

    /// <summary>
    /// Matches the short class name only and returns the object's first matching component, or
    /// null.
    /// </summary>
    static Component Comp(GameObject go, string type)
    {
        return go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type);
    }

    static void Click(string spec, string target, string arg)
    {
        // The target must have the form Type.Method; without a dot the command is treated as a
        // usage error.
        int dot = target.IndexOf('.');
        if (dot < 0) throw new IndexOutOfRangeException();
        string type = target.Substring(0, dot), method = target.Substring(dot + 1);
        GameObject go = Find(spec, type);
        // GameObject targets the object itself. Any other type name must match one of its
        // components, or the call fails with a message.
        object obj = type == "GameObject" ? go : (object)Comp(go, type) ?? throw new Exception(go.name + " has no " + type);
        int count = arg == null ? 0 : 1;
        // Non-public instance methods are included. Only name and parameter count are compared, so
        // when two overloads share a count, the first one reflection lists is used.
        MethodInfo m = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
        if (m == null) throw new Exception(type + " has no method " + method + " with " + count + " argument(s)");
        object[] args = count == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
        // A method that returns IEnumerator is started as a coroutine on the component instead of
        // being left unstarted.
        if (m.Invoke(obj, args) is IEnumerator routine) ((MonoBehaviour)obj).StartCoroutine(routine);
    }

    /// <summary>
    /// int and float parse with the invariant culture, bool takes true or false in any case, and an
    /// enum takes a member name. Every other parameter type receives the raw string.
    /// </summary>
    static object Convert(string s, Type t)
    {
        if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
        if (t == typeof(float)) return Num(s);
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s);
        return s;
    }

    // Active UI: containers (panels, screens), texts, fills and buttons of every active object.
    static void ShowUI()
    {
        var active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        // A container is an active object that has children, has no Text, Image or Button of its
        // own, and has one somewhere below it.
        var panels = active.Where(o => !IsUI(o) && o.transform.childCount > 0 && HasUI(o)).Select(o => o.name);
        var texts = active.SelectMany(o => o.GetComponents<Text>()).Select(t => t.name + " \"" + t.text.Replace("\n", "\\n") + "\"");
        // Every active Image is listed with its fill amount to two decimals.
        var fills = active.SelectMany(o => o.GetComponents<Image>()).Select(i => i.name + " " + i.fillAmount.ToString("0.00"));
        var buttons = active.SelectMany(o => o.GetComponents<Button>()).Select(b => b.name + (b.interactable ? "" : "(off)"));
        Console.WriteLine("panels: " + string.Join(", ", panels));
        Console.WriteLine("texts: " + string.Join(" | ", texts));
        Console.WriteLine("fills: " + string.Join(", ", fills));
        Console.WriteLine("buttons: " + string.Join(", ", buttons));
    }

    static bool IsUI(GameObject go)
    {
        return go.GetComponent<Text>() != null || go.GetComponent<Image>() != null || go.GetComponent<Button>() != null;
    }

    static bool HasUI(GameObject go)
    {
        // Searches the object and all its descendants depth-first and stops at the first UI
        // component.
        if (IsUI(go)) return true;
        for (int i = 0; i < go.transform.childCount; i++)
            if (HasUI(go.transform.GetChild(i).gameObject)) return true;
        return false;
    }

    // One object: active state, position, and each component's public fields and properties.
    static void ShowObject(GameObject go)
    {
        Transform p = go.transform.parent;
        Console.WriteLine(go.name + ": activeSelf=" + go.activeSelf + " activeInHierarchy=" + go.activeInHierarchy + " tag=" + go.tag
            + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles + " parent=" + (p == null ? "-" : p.name));
        foreach (Component c in go.GetComponents<Component>())
        {
            // The transform is skipped because its position, rotation and parent are already in
            // the header line.
            if (c is Transform) continue;
            Type t = c.GetType();
            var parts = new List<string>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                parts.Add(f.Name + "=" + Fmt(f.GetValue(c)));
            foreach (PropertyInfo pi in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                if (pi.CanRead && pi.GetIndexParameters().Length == 0 && pi.DeclaringType != typeof(UnityEngine.Object)
                    && pi.DeclaringType != typeof(Component))
                    parts.Add(pi.Name + "=" + Fmt(pi.GetValue(c)));
            Console.WriteLine("  " + t.Name + ": " + string.Join(", ", parts));
        }
    }

    /// <summary>
    /// Unity objects print their name, or null. Strings are quoted, and a collection shows only its
    /// count, so a 15-element array prints [15].
    /// </summary>
    static string Fmt(object v)
    {
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v == null) return "null";
        if (v is string s) return "\"" + s + "\"";
        if (v is ICollection list) return "[" + list.Count + "]";
        return v.ToString();
    }
}
