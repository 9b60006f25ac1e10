using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Does the player's part: builds the scenes (Scenes), steps frames of 1/60 s and turns typed commands into
/// input: click, tap, hold, drag, key, focus, wait, show, prefs, quit.
/// </summary>
public static class Host
{
    static Dictionary<FieldInfo, object> statics;
    static string shownScene;

    /// <summary>A fresh start: Reset, then the scene loaded and run for a second.</summary>
    public static void Start(string scene, bool freshPrefs = true)
    {
        Reset(freshPrefs);
        Engine.LoadScene(scene);
        Wait(1f);
        Show();
    }

    /// <summary>A new engine with the scenes registered and the game's static values as at launch.</summary>
    public static void Reset(bool freshPrefs = true)
    {
        Engine.Reset(!freshPrefs);
        ResetStatics();
        shownScene = null;
        Scenes.Register();
    }

    static void ResetStatics()
    {
        Type[] types = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        IEnumerable<FieldInfo> fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (statics == null)
        {
            foreach (Type t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            statics = fields.ToDictionary(f => f, f => f.GetValue(null));
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> kv in statics)
        {
            if (kv.Value is IList list && !(list is Array)) list.Clear();
            kv.Key.SetValue(null, kv.Value);
        }
    }

    /// <summary>Runs one typed command; false when the session should end.</summary>
    public static bool Run(string line)
    {
        string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return true;
        try
        {
            switch (p[0])
            {
                case "click": Click(p[1]); break;
                case "tap": Tap(p[1]); break;
                case "hold": Hold(p[1], Num(p[2])); break;
                case "drag": Drag(p[1], Num(p[2]), Num(p[3])); break;
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); break;
                case "focus": Engine.Focus(p[1] == "on"); Wait(0f); break;
                case "wait": Wait(Num(p[1])); break;
                case "show": Show(); break;
                case "prefs": Prefs(); break;
                case "quit": return false;
                default: Debug.Log("Commands: click NAME, tap NAME, hold NAME SECONDS, drag NAME DX DY, key NAME, focus on|off, wait SECONDS, show, prefs, quit"); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Debug.Log("Can't read '" + line.Trim() + "': " + e.Message);
        }
        return !Engine.quit;
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Steps frames for the given seconds (at least one frame), printing scene changes.</summary>
    public static void Wait(float seconds)
    {
        int frames = Frames(seconds);
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Step();
        }
    }

    static int Frames(float seconds) => Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));

    static void Step()
    {
        Engine.Step();
        if (Engine.scene != shownScene)
        {
            shownScene = Engine.scene;
            Debug.Log("-- scene " + shownScene + " --");
        }
    }

    /// <summary>
    /// The active object with that name; "Parent/Name" picks one under a parent of that name and "Name#2" the
    /// second of several, in scene order.
    /// </summary>
    public static GameObject Find(string name)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0)
        {
            index = int.Parse(name.Substring(hash + 1));
            name = name.Substring(0, hash);
        }
        string[] path = name.Split('/');
        GameObject found = Engine.Objects.Where(o => o.activeInHierarchy && Matches(o.transform, path, path.Length - 1)).Skip(index - 1).FirstOrDefault();
        if (found == null) Debug.Log("No active object named " + name);
        return found;
    }

    static bool Matches(Transform t, string[] path, int i)
    {
        if (t == null || t.name != path[i]) return false;
        return i == 0 || Matches(t.parent, path, i - 1);
    }

    /// <summary>Where the object shows on screen, through the last camera whose view holds its centre.</summary>
    public static Vector3 ScreenPoint(GameObject go)
    {
        Collider2D c2 = go.GetComponent<Collider2D>();
        BoxCollider c3 = go.GetComponent<BoxCollider>();
        Vector3 world = c2 != null ? c2.bounds.center : c3 != null ? go.transform.TransformPoint(c3.center) : go.transform.position;
        Camera cam = CameraAt(world);
        return cam == null ? Vector3.zero : cam.WorldToScreenPoint(world);
    }

    static Camera CameraAt(Vector3 world) => Camera.allCameras.Reverse().FirstOrDefault(c => InView(c, world)) ?? Camera.allCameras.LastOrDefault();

    static bool InView(Camera c, Vector3 world)
    {
        Vector3 s = c.WorldToScreenPoint(world);
        return s.x >= 0 && s.y >= 0 && s.x <= Screen.width && s.y <= Screen.height;
    }

    public static void Click(string name)
    {
        GameObject go = Find(name);
        if (go == null) return;
        Vector3 p = ScreenPoint(go);
        Engine.MouseDown(p);
        Step();
        Engine.MouseUp(p);
        Step();
    }

    public static void Tap(string name) => Hold(name, 0f);

    /// <summary>A touch on the object for the given seconds (one frame at least), then a frame without it.</summary>
    public static void Hold(string name, float seconds)
    {
        GameObject go = Find(name);
        if (go == null) return;
        int frames = Frames(seconds);
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Touch(ScreenPoint(go), i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
            Step();
        }
        Step();
    }

    /// <summary>Presses on the object, moves by (dx, dy) world units over 10 frames, and releases.</summary>
    public static void Drag(string name, float dx, float dy)
    {
        GameObject go = Find(name);
        if (go == null) return;
        Vector3 start = ScreenPoint(go);
        Camera cam = CameraAt(go.transform.position);
        Vector3 delta = cam.WorldToScreenPoint(cam.transform.position + new Vector3(dx, dy, 0f)) - cam.WorldToScreenPoint(cam.transform.position);
        Engine.MouseDown(start);
        Step();
        for (int i = 1; i <= 10; i++)
        {
            Engine.MouseMove(start + delta * (i / 10f));
            Step();
        }
        Engine.MouseUp(start + delta);
        Step();
    }

    public static void Key(KeyCode key)
    {
        Engine.Key(key);
        Step();
    }

    /// <summary>Prints the scene, the active boards, what can be clicked, the knight, and every active text.</summary>
    public static void Show()
    {
        List<GameObject> all = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        Debug.Log("Scene " + Engine.scene + (Time.timeScale == 0f ? " (time stopped)" : ""));
        string boards = string.Join(", ", all.Where(o => o.name.StartsWith("Board") || o.name == "Shop").Select(o => o.name));
        if (boards.Length > 0) Debug.Log("Boards: " + boards);
        string buttons = string.Join(", ", all.Where(Clickable).Select(o =>
        {
            int n = all.Where(s => s.name == o.name).ToList().IndexOf(o) + 1;
            return n == 1 ? o.name : o.name + "#" + n;
        }));
        if (buttons.Length > 0) Debug.Log("Buttons: " + buttons);
        foreach (GameObject o in all.Where(o => o.tag == "Player"))
        {
            Debug.Log(o.name + " at " + o.transform.position);
        }
        foreach (GameObject o in all)
        {
            string text = o.GetComponent<TextMesh>()?.text ?? o.GetComponent<TMPro.TextMeshPro>()?.text;
            if (!string.IsNullOrEmpty(text)) Debug.Log("  " + o.name + ": " + text.Replace("\n", " "));
        }
    }

    /// <summary>What the scripts dispatch a click or tap on: buttons by name, the Lands, the Gift and the shop's items.</summary>
    static bool Clickable(GameObject o) =>
        (o.GetComponent<Collider2D>() != null || o.GetComponent<Collider>() != null)
        && (o.name.StartsWith("Button") || o.name == "Land" || o.name == "Gift" || o.tag == "TagShop" || o.tag == "ButtonInappPurchase" || o.GetComponent<ItemScrollView>() != null);

    public static void Prefs()
    {
        foreach (KeyValuePair<string, object> kv in Engine.Prefs)
        {
            Debug.Log("  " + kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
        }
    }
}
