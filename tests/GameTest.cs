using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player afresh and feeds it commands as standard input would.</summary>
public abstract class GameTest
{
  readonly StringWriter output = new StringWriter();

  protected GameTest() : this(1280, 720) { }

  protected GameTest(int width, int height)
  {
    Console.SetOut(output);
    Program.Start(width, height);
  }

  /// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
  protected string Do(params string[] commands)
  {
    return Capture(() => { foreach (string command in commands) Program.Run(command); });
  }

  protected string Capture(Action action)
  {
    int start = output.GetStringBuilder().Length;
    action();
    string printed = output.ToString().Substring(start);
    Assert.DoesNotContain("Exception: ", printed);
    return printed;
  }

  /// <summary>The cover with its intro done.</summary>
  protected string ToCover() { return Do("wait 6.5"); }

  /// <summary>Round 1, its tiles landed and its letters grown.</summary>
  protected string ToRound()
  {
    ToCover();
    Do("tap buttonPlay", "wait 1");
    return Do("tap 0,0", "wait 2.5");
  }

  protected static GameObject Find(string name) { return GameObject.Find(name); }

  protected static Vector3 At(string name) { return Find(name).transform.position; }

  protected static List<Alphabet> Letters()
  {
    return Engine.Objects().Select(g => g.GetComponent<Alphabet>()).Where(a => a != null).ToList();
  }

  protected static Puzzle Tile(string letter) { return SceneGame.instance.puzzles.First(p => p.alphabet == letter); }

  protected string Drag(Vector3 from, Vector3 to) { return Do("drag " + Point(from) + " " + Point(to)); }

  /// <summary>Drops every letter on its tile and waits until the next round can be played.</summary>
  protected string Solve()
  {
    string printed = "";
    foreach (Alphabet letter in Letters()) printed += Drag(letter.transform.position, Tile(letter.alphabet).transform.position);
    return printed + Do("wait 4.5");
  }

  static string Point(Vector3 v)
  {
    return v.x.ToString(CultureInfo.InvariantCulture) + "," + v.y.ToString(CultureInfo.InvariantCulture);
  }
}
