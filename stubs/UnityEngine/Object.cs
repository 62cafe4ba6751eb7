// Stand-in for the Unity 4 engine (UnityEngine), not Unity's code: objects, game objects,
// components and transforms with the lifecycle the scripts in src/ rely on. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    string objectName;
    internal bool destroyed, dying;

    public virtual string name { get { return objectName; } set { objectName = value; } }

    static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

    /// <summary>A destroyed object counts as null, as in Unity.</summary>
    public static implicit operator bool(Object o) { return Alive(o); }
    public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return ReferenceEquals(this, o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static void Destroy(Object o) { Engine.Destroy(o); }

    public static void DontDestroyOnLoad(Object o)
    {
      GameObject g = o as GameObject ?? ((Component)o).gameObject;
      g.transform.root.gameObject.kept = true;
    }

    /// <summary>
    /// The rotation is ignored here, unlike Unity, which gives the copy that rotation.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      return Engine.Instantiate(original, position);
    }

    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

    public static Object FindObjectOfType(Type type)
    {
      return Engine.Objects().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
    }
  }

  public sealed class GameObject : Object
  {
    internal List<Component> components = new List<Component>();
    internal bool activeSelf = true, kept;
    public Transform transform;
    public GameObject gameObject { get { return this; } }

    public GameObject(string name)
    {
      this.name = name;
      transform = Attach(new Transform());
      Engine.roots.Add(this);
    }

    internal T Attach<T>(T c) where T : Component
    {
      c.gameObject = this;
      components.Add(c);
      return c;
    }

    public bool activeInHierarchy
    {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>Unity 4's shortcut: reads the state in the hierarchy, sets like SetActive.</summary>
    public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

    public void SetActive(bool value)
    {
      bool was = activeInHierarchy;
      activeSelf = value;
      if (was != activeInHierarchy) Engine.Activate(this, value);
    }

    public T AddComponent<T>() where T : Component, new()
    {
      T c = Attach(new T());
      MonoBehaviour b = c as MonoBehaviour;
      if (b != null && activeInHierarchy) Engine.Wake(b);
      return c;
    }

    public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
    public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

    public void SendMessage(string method, SendMessageOptions options)
    {
      SendMessage(method, null, options);
    }

    /// <summary>Calls every method of that name, public or private, that takes no argument or the
    /// value, once on each component.</summary>
    public void SendMessage(string method, object value, SendMessageOptions options)
    {
      bool answered = false;
      foreach (Component c in components.ToArray())
      {
        System.Reflection.MethodInfo m = Engine.Method(c.GetType(), method, value);
        if (m == null) continue;
        answered = true;
        Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
      }
      if (!answered && options == SendMessageOptions.RequireReceiver)
        Debug.LogError("SendMessage " + method + " has no receiver!");
    }

    /// <summary>
    /// The name is compared whole, so a path with '/' finds nothing here, unlike Unity, which
    /// accepts such paths.
    /// </summary>
    public static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(g => g.name == name); }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
  }

  public class Behaviour : Component
  {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool awoken, started;

    /// <summary>
    /// Nothing is returned here, unlike Unity, where StartCoroutine returns a Coroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
  }

  /// <summary>Position and scale only: the game turns nothing.</summary>
  public class Transform : Component
  {
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;

    /// <summary>Setting it keeps the world position.</summary>
    public Transform parent
    {
      get { return parentTransform; }
      set { Vector3 p = position; SetParent(value); position = p; }
    }

    internal void SetParent(Transform p)
    {
      if (parentTransform != null) parentTransform.children.Remove(this);
      else Engine.roots.Remove(gameObject);
      parentTransform = p;
      if (p != null) p.children.Add(this);
      else Engine.roots.Add(gameObject);
    }

    public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

    public Vector3 lossyScale
    {
      get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
    }

    public Vector3 position
    {
      get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
      set
      {
        if (parentTransform == null) { localPosition = value; return; }
        Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
        localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
      }
    }

    /// <summary>
    /// Only direct children are matched, by whole name, unlike Unity, where a '/' path reaches
    /// deeper children.
    /// </summary>
    public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

    public void Translate(Vector3 translation) { position += translation; }
  }
}
