// The start: does the host's part for the game in src/. It builds the levels (Levels.cs), loads
// SceneSplashscreen and runs the commands read from standard input, one a line, in frames of 1/30 s:
//   wait SECONDS | tap T | drag T1 T2 | back | answer neutral|positive|negative | list
// T is an active object's name or X,Y in world units; # starts a comment.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
  const float FrameTime = 1f / 30;

  public static int Main(string[] args)
  {
    string[] size = (args.Length > 0 ? args[0] : "1280x720").Split('x');
    Start(int.Parse(size[0]), int.Parse(size[1]));
    string line;
    while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    return 0;
  }

  public static void Start(int width, int height)
  {
    Engine.Reset();
    Screen.width = width;
    Screen.height = height;
    Levels.Register();
    Application.LoadLevel("SceneSplashscreen");
    Frame(Vector3.zero, false, false, false);
  }

  public static void Run(string line)
  {
    string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) return;
    Vector3? from = words[0] == "tap" || words[0] == "drag" ? Point(words[1]) : null;
    Vector3? to = words[0] == "drag" ? Point(words[2]) : null;
    switch (words[0])
    {
      case "wait":
        for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0 && !Engine.quit; i--)
          Frame(Input.mousePosition, false, false, false);
        break;
      case "tap":
        if (from == null) break;
        Frame(ToScreen(from.Value), true, false, false);
        Frame(ToScreen(from.Value), false, true, false);
        break;
      case "drag":
        if (from == null || to == null) break;
        Frame(ToScreen(from.Value), true, false, false);
        for (int i = 1; i <= 10; i++) Frame(ToScreen(from.Value + (to.Value - from.Value) * (i / 10f)), false, i == 10, false);
        break;
      case "back":
        Frame(Input.mousePosition, false, false, true);
        break;
      case "answer":
        AndroidActivity.Answer(words[1]);
        Frame(Input.mousePosition, false, false, false);
        break;
      case "list":
        foreach (GameObject g in Engine.Objects()) Console.WriteLine(Describe(g));
        break;
      default:
        Console.WriteLine("unknown command: " + line);
        break;
    }
  }

  static void Frame(Vector3 mouse, bool down, bool up, bool back)
  {
    Engine.SetInput(mouse, down, up, back);
    Engine.Frame(FrameTime);
  }

  /// <summary>An active object's world position, or X,Y in world units.</summary>
  static Vector3? Point(string target)
  {
    string[] xy = target.Split(',');
    if (xy.Length == 2)
      return new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
    GameObject g = GameObject.Find(target);
    if (g == null) Console.WriteLine("no active object " + target);
    return g == null ? (Vector3?)null : g.transform.position;
  }

  /// <summary>Where the camera shows a world point, in screen pixels.</summary>
  static Vector3 ToScreen(Vector3 world)
  {
    Camera camera = Camera.main;
    Vector3 c = camera.transform.position;
    float height = camera.orthographicSize;
    return new Vector3(((world.x - c.x) / (height * camera.aspect) + 1) / 2 * Screen.width, ((world.y - c.y) / height + 1) / 2 * Screen.height);
  }

  static string Describe(GameObject g)
  {
    string line = g.name + " " + g.transform.position + " scale " + g.transform.localScale;
    SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
    if (sprite != null)
      line += " sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name) + " alpha " + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture);
    TextMesh text = g.GetComponent<TextMesh>();
    if (text != null) line += " text \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
    Animator animator = g.GetComponent<Animator>();
    if (animator != null) line += " active " + animator.GetBool("active") + " idle " + animator.GetBool("idle");
    return line;
  }
}
