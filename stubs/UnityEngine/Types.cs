// Stand-in for the Unity 4 engine (UnityEngine), not Unity's code: values, statics and the built-in
// components that src/ uses. Nothing is drawn or heard: sprites and clips are names, sounds last
// their clip's length of game time, and a camera only maps the screen to the world.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }
  }

  public struct Quaternion
  {
    /// <summary>
    /// This gives all four parts as zero, unlike Unity's identity, which has w = 1.
    /// </summary>
    public static Quaternion identity { get { return new Quaternion(); } }
  }

  public struct Rect
  {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public static class Mathf
  {
    public static int Max(int a, int b) { return Math.Max(a, b); }
    public static float Max(float a, float b) { return Math.Max(a, b); }
    public static float Abs(float f) { return Math.Abs(f); }
  }

  public static class Random
  {
    static System.Random source = new System.Random();
    /// <summary>
    /// The result never reaches max here, unlike Unity, whose float Range can return max.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
  }

  public static class Time
  {
    public static float deltaTime;
  }

  public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

  public static class Screen
  {
    /// <summary>Set by the host.</summary>
    public static int width = 1280, height = 720;
    public static bool autorotateToLandscapeRight, autorotateToLandscapeLeft, autorotateToPortrait, autorotateToPortraitUpsideDown;
    public static ScreenOrientation orientation;
  }

  public enum KeyCode { Escape }

  /// <summary>Set by the host through Engine.SetInput for one frame.</summary>
  public static class Input
  {
    internal static bool down, up, escape;
    public static Vector3 mousePosition { get; internal set; }
    public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
  }

  public static class Debug
  {
    public static void Log(object message) { Engine.Print(message + "", true); }
    public static void LogWarning(object message) { Engine.Print("Warning: " + message, true); }
    public static void LogError(object message) { Engine.Print("Error: " + message, true); }
  }

  public static class Application
  {
    /// <summary>At the end of the frame.</summary>
    public static void LoadLevel(string name) { Engine.pendingLevel = name; }
    public static void Quit() { Engine.Print("[app] quit"); Engine.quit = true; }
    public static void OpenURL(string url) { Engine.Print("[url] " + url); }
  }

  public class Camera : Behaviour
  {
    public float orthographicSize = 5;
    public float aspect { get { return (float)Screen.width / Screen.height; } }
    /// <summary>
    /// The first Camera found is returned, unlike Unity, which returns the enabled camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

    /// <summary>Orthographic, centred on the camera; z is the distance in front of it.</summary>
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
      Vector3 c = transform.position;
      return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
    }
  }

  public class Collider2D : Behaviour
  {
  }

  public class BoxCollider2D : Collider2D
  {
    public Vector2 size = new Vector2(1, 1);

    internal bool Holds(Vector2 p)
    {
      Vector3 at = transform.position, scale = transform.lossyScale;
      return Math.Abs(p.x - at.x) <= size.x * Math.Abs(scale.x) / 2 && Math.Abs(p.y - at.y) <= size.y * Math.Abs(scale.y) / 2;
    }
  }

  public static class Physics2D
  {
    /// <summary>The front-most (smallest z) enabled box of an active object that holds the point.</summary>
    public static Collider2D OverlapPoint(Vector2 point)
    {
      return Engine.Objects().SelectMany(g => g.components.OfType<BoxCollider2D>())
        .Where(c => c.enabled && !c.dying && c.Holds(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
    }
  }

  public class Texture2D : Object
  {
  }

  public class Sprite : Object
  {
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
    {
      // The rect, pivot and pixelsPerUnit are ignored here; the sprite only takes the texture's
      // name.
      return new Sprite { name = texture.name };
    }
  }

  public static class Resources
  {
    /// <summary>A texture or sprite named by its path where Resources/path.png is beside the program.</summary>
    public static Object Load(string path, Type type)
    {
      // Only a .png beside the program is checked for, unlike Unity, which loads any asset type
      // built from a Resources folder.
      if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
      return type == typeof(Sprite) ? new Sprite { name = path } : (Object)new Texture2D { name = path };
    }
  }

  public class Renderer : Component
  {
    public string sortingLayerName = "Default";
    public int sortingOrder;
  }

  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);
  }

  public class TextMesh : Component
  {
    public string text;
  }

  public class Animator : Behaviour
  {
    Dictionary<string, bool> bools = new Dictionary<string, bool>();
    public void SetBool(string name, bool value) { bools[name] = value; }
    public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
  }

  public class ParticleSystem : Component
  {
    public void Emit(int count) { Engine.Print("[particles] " + name + " emits " + count); }
  }

  public class AudioClip : Object
  {
    /// <summary>
    /// A clip lasts one second unless set, unlike Unity, where the length comes from the audio
    /// data.
    /// </summary>
    public float length = 1;
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    internal double end;
    public bool isPlaying { get { return Engine.time < end; } }
    public void Stop() { end = 0; }
  }

  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

  public class HideInInspector : Attribute
  {
  }

  public class WaitForSeconds
  {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  public class WaitForFixedUpdate
  {
  }
}
