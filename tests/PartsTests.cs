/*
 * Checks the smaller parts one at a time through the same harness: screen fitting at two
 * resolutions, the Android plugin calls and the log lines they print, Signal's dispatch and
 * argument check, SortingLayerUtil and the UI test manager, the bad-word filter and text wrapping.
 */
using System;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
  [Theory]
  [InlineData(1280, 720, 8.5333, 4.8)]
  [InlineData(1024, 768, 8, 6)]
  public void ScreenFitKeepsTheStageAndPutsPanelsAndButtonsAtItsEdges(int width, int height, double stageWidth, double stageHeight)
  {
    // Restarting at the given size replaces the base constructor's 1280 by 720 start. At 1280 by
    // 720 the stage is 4.8 high and 1280/720 × 4.8 ≈ 8.5333 wide; at 1024 by 768 it is 8 by 6.
    Program.Start(width, height);
    ToCover();
    Assert.Equal(stageWidth, ScreenResolutionManager.stageWidth, 2);
    Assert.Equal(stageHeight, ScreenResolutionManager.stageHeight, 2);
    Assert.Equal(-stageWidth / 2, At("iconBoci").x, 2);
    Assert.Equal(stageHeight / 2, At("panelLanguage").y, 2);
    Do("tap buttonPlay", "wait 1");
    // Game buttons are inset 0.6 from the side edges and 0.8 from the top.
    Assert.Equal(-(stageWidth / 2 - 0.6), At("buttonHome").x, 2);
    Assert.Equal(stageWidth / 2 - 0.6, At("buttonTutorial").x, 2);
    Assert.Equal(stageHeight / 2 - 0.8, At("buttonTutorial").y, 2);
  }

  [Fact]
  public void AndroidPluginCallsReachTheActivity()
  {
    // A short wait lets the scene start before the plugin calls are captured.
    Do("wait 0.1");
    string printed = Capture(() =>
    {
      AndroidPlugin.GAStartSession("UA-1");
      Assert.True(AndroidPlugin.GAIsAvailable());
      AndroidPlugin.GALogScreen("screen");
      AndroidPlugin.GALogEvent("category", "action", "label");
      AndroidPlugin.GALogTimedEvent("category", "variable", "label", 42);
      AndroidPlugin.setPushCallback("Main", "OnPush");
      AndroidPlugin.ParseSubscribeChannel("news", "Main", "OnPush");
      AndroidPlugin.ParseUnsubscribeChannel("news", "Main", "OnPush");
      AndroidPlugin.showDialog("Title", "Message", "Later", "OK", "Never", "SceneSplashscreen", "DialogHandler");
    });
    // Each printing call adds one line in call order; GAIsAvailable prints nothing, so nine calls
    // give eight lines.
    Assert.Equal(new[] { "[analytics] session UA-1", "[analytics] screen screen", "[analytics] event category action label",
      "[analytics] timed category variable label 42", "[push] callback Main.OnPush", "[push] subscribed news", "[push] unsubscribed news",
      "[dialog] Title: Message [Later] [OK] [Never]" }, printed.Replace("\r", "").TrimEnd().Split('\n'));
    // A positive answer to the dialog quits the app.
    Assert.Contains("[app] quit", Do("answer positive"));
  }

  /// <summary>
  /// Take stores its argument and Ping clears it to null, so the initial value shows that nothing
  /// has arrived yet.
  /// </summary>
  public class Receiver : MonoBehaviour
  {
    public object received = "nothing";
    void Take(object value) { received = value; }
    void Ping() { received = null; }
  }

  [Fact]
  public void SignalSendsItsMethodAndChecksTheArgumentTypeExactly()
  {
    Receiver receiver = new GameObject("target").AddComponent<Receiver>();
    new Signal(typeof(string)) { target = receiver.gameObject, method = "Take" }.Invoke("word");
    Assert.Equal("word", receiver.received);
    // The argument's type must equal the declared type exactly: a subclass such as
    // ArgumentException for Exception, or an int for string, is refused with a logged message and
    // leaves the received value unchanged.
    string wrong = Capture(() =>
    {
      new Signal(typeof(Exception)) { target = receiver.gameObject, method = "Take" }.Invoke(new ArgumentException());
      new Signal(typeof(string)) { target = receiver.gameObject, method = "Take" }.Invoke(7);
    });
    Assert.Contains("Incorrect parameter type, expected [System.Exception], got [System.ArgumentException]", wrong);
    Assert.Contains("Incorrect parameter type, expected [System.String], got [System.Int32]", wrong);
    Assert.Equal("word", receiver.received);
    // A Signal built without a type still reaches Ping when given 7; a method the target lacks is
    // logged as having no receiver.
    new Signal { target = receiver.gameObject, method = "Ping" }.Invoke(7);
    Assert.Null(receiver.received);
    Assert.Contains("SendMessage Missing has no receiver", Capture(() => new Signal { target = receiver.gameObject, method = "Missing" }.Invoke()));
  }

  [Fact]
  public void SortingLayerUtilAppliesAtStartAndTheTestManagerStartsTheGame()
  {
    Do("wait 0.1");
    GameObject sprite = new GameObject("sprite");
    sprite.AddComponent<SpriteRenderer>();
    SortingLayerUtil util = sprite.AddComponent<SortingLayerUtil>();
    util.SortingLayer = "foreground";
    util.OrderInLayer = 3;
    // The sprite is added after the first frame; its layer and order take effect within the next
    // wait, when its Start runs.
    Do("wait 0.1");
    Assert.Equal("foreground", sprite.GetComponent<SpriteRenderer>().sortingLayerName);
    Assert.Equal(3, sprite.GetComponent<SpriteRenderer>().sortingOrder);
    // StartGame on the UI test manager loads the game scene.
    sprite.AddComponent<SceneUITestUIManagerScript>().StartGame();
    Assert.Contains("[level] SceneGame", Do("wait 0.1"));
  }

  [Fact]
  public void BadWordsMatchWholeWordsInAnyCaseOnly()
  {
    // Matching ignores case but needs the whole word, so a longer word and a one-letter change
    // both pass.
    Assert.True(BadWords.IsWordBad("ShIt"));
    Assert.False(BadWords.IsWordBad("shits"));
    Assert.False(BadWords.IsWordBad("ahit"));
  }

  [Fact]
  public void WrapTextBreaksAfterALinePassesTheWidth()
  {
    int longest, lines;
    // A line breaks only once it passes width 4: "aa bb" is 5 long, so cc moves to a second line
    // and the longest line is 5.
    Assert.Equal("aa bb\ncc", StringUtil.WrapText("aa bb cc", 4, out longest, out lines));
    Assert.Equal(2, lines);
    Assert.Equal(5, longest);
  }
}
