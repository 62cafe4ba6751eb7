// Replacement of the iTween tweening library, written from the calls in src/: a tween is an iTween
// component on its target that advances by Time.deltaTime, and iTweenEvent holds a tween set up as
// the inspector would, to be played by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
  public enum EaseType { linear, easeInCirc, easeInExpo, easeOutExpo, easeOutBack, easeInBounce, easeOutBounce, easeOutElastic }
  public enum LoopType { none, pingPong }

  string kind;
  Hashtable args;
  Vector3 from, to;
  float time, delay, elapsed;
  EaseType ease;
  LoopType loop;
  bool begun;

  public static Hashtable Hash(params object[] pairs)
  {
    Hashtable h = new Hashtable();
    for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
    return h;
  }

  /// <summary>To "position", or to "x", "y" and "z" in the world.</summary>
  public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

  /// <summary>By "amount" from where the target is when the delay ends.</summary>
  public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }

  /// <summary>Jumps to from and moves back to where the target was.</summary>
  public static void MoveFrom(GameObject target, Vector3 from, float time)
  {
    Vector3 back = target.transform.position;
    target.transform.position = from;
    MoveTo(target, Hash("position", back, "time", time));
  }

  /// <summary>To "scale", or to "x", "y" and "z" of the local scale.</summary>
  public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

  /// <summary>The "alpha" of the sprites of the target and its children.</summary>
  public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

  public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }

  public static void Stop(GameObject target) { Stop(target, false); }

  public static void Stop(GameObject target, bool includeChildren)
  {
    foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
    if (includeChildren)
      foreach (Transform child in target.transform.children) Stop(child.gameObject, true);
  }

  static void Launch(GameObject target, string kind, Hashtable args)
  {
    iTween t = target.AddComponent<iTween>();
    t.kind = kind;
    t.args = args;
    t.time = Number(args, "time", 1);
    t.delay = Number(args, "delay", 0);
    t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
    t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
  }

  static float Number(Hashtable args, string key, float otherwise)
  {
    return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
  }

  static Vector3 Target(Hashtable args, string whole, Vector3 start)
  {
    if (args.ContainsKey(whole)) return (Vector3)args[whole];
    return new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
  }

  SpriteRenderer[] Sprites()
  {
    return new[] { gameObject }.Concat(Descendants(gameObject)).SelectMany(g => g.GetComponents<SpriteRenderer>()).ToArray();
  }

  static IEnumerable<GameObject> Descendants(GameObject g)
  {
    return g.transform.children.SelectMany(t => new[] { t.gameObject }.Concat(Descendants(t.gameObject)));
  }

  /// <summary>Start values are read when the delay ends.</summary>
  void Begin()
  {
    if (kind == "scale")
    {
      from = transform.localScale;
      to = Target(args, "scale", from);
    }
    else if (kind == "fade")
    {
      SpriteRenderer[] sprites = Sprites();
      from = new Vector3(sprites.Length > 0 ? sprites[0].color.a : 1, 0);
      to = new Vector3(Number(args, "alpha", 0), 0);
    }
    else
    {
      from = transform.position;
      to = kind == "moveby" ? from + (Vector3)args["amount"] : Target(args, "position", from);
    }
  }

  void Update()
  {
    elapsed += Time.deltaTime;
    if (elapsed < delay) return;
    if (!begun) { begun = true; Begin(); }
    float run = elapsed - delay;
    float p = time <= 0 ? 1 : run / time;
    if (loop == LoopType.pingPong && time > 0)
    {
      p %= 2;
      if (p > 1) p = 2 - p;
    }
    Apply(p >= 1 ? 1 : Ease(ease, p));
    if (p >= 1 && loop == LoopType.none)
    {
      Destroy(this);
      if (args.ContainsKey("oncomplete"))
      {
        GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        target.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  void Apply(float e)
  {
    Vector3 v = from + (to - from) * e;
    if (kind == "scale") transform.localScale = v;
    else if (kind == "fade")
      foreach (SpriteRenderer s in Sprites()) s.color = new Color(s.color.r, s.color.g, s.color.b, v.x);
    else transform.position = v;
  }

  static float Ease(EaseType type, float p)
  {
    switch (type)
    {
      case EaseType.easeInCirc: return 1 - (float)Math.Sqrt(1 - p * p);
      case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (p - 1));
      case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * p);
      case EaseType.easeOutBack: return 1 + (p - 1) * (p - 1) * (2.70158f * (p - 1) + 1.70158f);
      case EaseType.easeInBounce: return 1 - Bounce(1 - p);
      case EaseType.easeOutBounce: return Bounce(p);
      case EaseType.easeOutElastic: return (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * 2 * Math.PI / 0.3)) + 1;
      default: return p;
    }
  }

  /// <summary>Four falling arcs of a ball that lands at 1.</summary>
  static float Bounce(float p)
  {
    const float k = 7.5625f;
    if (p < 1 / 2.75f) return k * p * p;
    if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return k * p * p + 0.75f; }
    if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return k * p * p + 0.9375f; }
    p -= 2.625f / 2.75f;
    return k * p * p + 0.984375f;
  }
}

public class iTweenEvent : MonoBehaviour
{
  public string tweenName;
  /// <summary>The iTween method it runs, such as "MoveTo".</summary>
  public string method;
  public Hashtable values = new Hashtable();

  public void Play()
  {
    typeof(iTween).GetMethod(method, new[] { typeof(GameObject), typeof(Hashtable) }).Invoke(null, new object[] { gameObject, values });
  }

  public static iTweenEvent GetEvent(GameObject target, string name)
  {
    return target.GetComponents<iTweenEvent>().FirstOrDefault(e => e.tweenName == name);
  }
}
