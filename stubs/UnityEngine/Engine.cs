// Stand-in for the Unity 4 engine (UnityEngine), not Unity's code: the player loop. Engine is the
// host's handle on it: it registers a builder per level, runs frames, takes input and clears all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    class Routine { public MonoBehaviour owner; public IEnumerator steps; public double until; public int frame; }

    /// <summary>Builds a level's objects by name, as its scene file would; set by the host.</summary>
    public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
    public static bool quit;
    internal static List<GameObject> roots = new List<GameObject>();
    internal static double time;
    internal static string pendingLevel;
    static int frame;
    static bool building;
    static string lastLine;
    static List<Object> doomed = new List<Object>();
    static List<Routine> routines = new List<Routine>();
    static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

    /// <summary>Every object active in the hierarchy, parents before children.</summary>
    public static List<GameObject> Objects()
    {
      List<GameObject> all = new List<GameObject>();
      foreach (GameObject g in roots.ToArray()) Collect(g, all);
      return all;
    }

    static void Collect(GameObject g, List<GameObject> all)
    {
      if (!g.activeSelf) return;
      all.Add(g);
      foreach (Transform t in g.transform.children.ToArray()) Collect(t.gameObject, all);
    }

    /// <summary>Keeps an object out of the level, as a prefab is: Instantiate copies it.</summary>
    public static void Prefab(GameObject g) { roots.Remove(g); }

    /// <summary>The input of the next frame, in screen pixels.</summary>
    public static void SetInput(Vector3 mouse, bool down, bool up, bool escape)
    {
      Input.mousePosition = mouse;
      Input.down = down;
      Input.up = up;
      Input.escape = escape;
    }

    public static void Frame(float deltaTime)
    {
      Time.deltaTime = deltaTime;
      time += deltaTime;
      frame++;
      List<MonoBehaviour> live = Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
      foreach (MonoBehaviour b in live)
        if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
      foreach (MonoBehaviour b in live)
        if (Runs(b) && b.started) Call(b, "Update");
      foreach (Routine r in routines.ToArray())
      {
        if (!routines.Contains(r)) continue;
        if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
        else if (frame >= r.frame && time + 1e-6 >= r.until && !Step(r)) routines.Remove(r);
      }
      foreach (Object o in doomed.ToArray()) Kill(o);
      doomed.Clear();
      if (pendingLevel != null) Load();
      Input.down = Input.up = Input.escape = false;
    }

    /// <summary>Destroys everything, for a fresh start.</summary>
    public static void Reset()
    {
      foreach (GameObject g in roots) Mark(g);
      roots.Clear();
      doomed.Clear();
      routines.Clear();
      pendingLevel = null;
      quit = false;
      time = 0;
      frame = 0;
      SetInput(Vector3.zero, false, false, false);
    }

    static bool Runs(MonoBehaviour b)
    {
      return !b.destroyed && !b.dying && b.enabled && b.gameObject.activeInHierarchy;
    }

    static void Load()
    {
      string name = pendingLevel;
      pendingLevel = null;
      foreach (GameObject g in roots.ToArray()) if (!g.kept) Kill(g);
      HashSet<GameObject> before = new HashSet<GameObject>(roots);
      building = true;
      try { levels[name](); }
      finally { building = false; }
      Print("[level] " + name);
      foreach (GameObject g in roots.ToArray())
        if (!before.Contains(g) && g.activeInHierarchy) Activate(g, true);
    }

    internal static void Wake(MonoBehaviour b)
    {
      if (building) return;
      if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
      if (b.enabled) Call(b, "OnEnable");
    }

    /// <summary>Awake and OnEnable, or OnDisable, down the part of the tree that changed.</summary>
    internal static void Activate(GameObject g, bool on)
    {
      if (building) return;
      foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
      {
        if (on) Wake(b);
        else if (b.awoken && b.enabled) Call(b, "OnDisable");
      }
      foreach (Transform t in g.transform.children.ToArray())
        if (t.gameObject.activeSelf && t.gameObject.activeInHierarchy == on) Activate(t.gameObject, on);
    }

    internal static void Destroy(Object o)
    {
      if (!o || o.dying) return;
      o.dying = true;
      doomed.Add(o);
    }

    static void Kill(Object o)
    {
      if (o.destroyed) return;
      GameObject g = o as GameObject;
      if (g != null)
      {
        if (g.activeInHierarchy) Activate(g, false);
        if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
        roots.Remove(g);
        Mark(g);
        return;
      }
      Component c = (Component)o;
      MonoBehaviour b = c as MonoBehaviour;
      if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
      c.gameObject.components.Remove(c);
      c.destroyed = true;
    }

    static void Mark(GameObject g)
    {
      g.destroyed = true;
      foreach (Component c in g.components) c.destroyed = true;
      foreach (Transform t in g.transform.children) Mark(t.gameObject);
    }

    /// <summary>Copies the original's object with its children and components; fields that point
    /// inside the original point to the copies. The copy is awake at once.</summary>
    internal static Object Instantiate(Object original, Vector3 position)
    {
      GameObject source = original as GameObject ?? ((Component)original).gameObject;
      Dictionary<Object, Object> map = new Dictionary<Object, Object>();
      GameObject copy = Clone(source, map);
      copy.name = source.name + "(Clone)";
      foreach (KeyValuePair<Object, Object> pair in map.ToArray())
        if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
      copy.transform.position = position;
      if (copy.activeSelf) Activate(copy, true);
      return map[original];
    }

    static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
    {
      GameObject g = new GameObject(source.name);
      g.activeSelf = source.activeSelf;
      map[source] = g;
      map[source.transform] = g.transform;
      g.transform.localPosition = source.transform.localPosition;
      g.transform.localScale = source.transform.localScale;
      foreach (Component c in source.components)
        if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
      foreach (Transform t in source.transform.children)
        Clone(t.gameObject, map).transform.SetParent(g.transform);
      return g;
    }

    static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
    {
      for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
      {
        if (t == typeof(MonoBehaviour)) continue;
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          object v = f.GetValue(from);
          Object o = v as Object;
          f.SetValue(to, o != null && map.ContainsKey(o) ? map[o] : v);
        }
      }
    }

    /// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
    {
      Routine r = new Routine { owner = owner, steps = steps };
      if (Step(r)) routines.Add(r);
    }

    static bool Step(Routine r)
    {
      try
      {
        if (!r.steps.MoveNext()) return false;
      }
      catch (Exception e)
      {
        Report(e);
        return false;
      }
      WaitForSeconds wait = r.steps.Current as WaitForSeconds;
      r.until = wait != null ? time + wait.seconds : 0;
      r.frame = frame + 1;
      return true;
    }

    /// <summary>The first method of that name, from the type up, that takes no argument, or the
    /// value when one is given.</summary>
    internal static MethodInfo Method(Type type, string name, object value)
    {
      string key = type.FullName + "." + name;
      if (value == null && methods.ContainsKey(key)) return methods[key];
      MethodInfo found = null;
      for (Type t = type; t != null && found == null; t = t.BaseType)
        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          ParameterInfo[] p = m.GetParameters();
          if (m.Name == name && (p.Length == 0 || (value != null && p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value))))
          {
            found = m;
            break;
          }
        }
      if (value == null) methods[key] = found;
      return found;
    }

    internal static void Call(Component c, string name)
    {
      MethodInfo m = Method(c.GetType(), name, null);
      if (m != null) Call(c, m, null);
    }

    /// <summary>A script's exception is printed and the game goes on, as in Unity.</summary>
    internal static void Call(Component c, MethodInfo m, object[] args)
    {
      try { m.Invoke(c, args); }
      catch (TargetInvocationException e) { Report(e.InnerException); }
    }

    static void Report(Exception e)
    {
      Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
    }

    /// <summary>Prints a line of what the game does; with collapse, a line equal to the last is
    /// left out, as the console's Collapse does.</summary>
    internal static void Print(string line, bool collapse = false)
    {
      if (collapse && line == lastLine) return;
      lastLine = line;
      Console.WriteLine(line);
    }
  }
}
