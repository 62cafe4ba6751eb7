/*
 * Plays the game end to end through the GameTest harness: each test starts the player afresh,
 * drives it with tap, drag and wait commands, and checks both the printed log lines and the scene
 * state they leave behind. The tests cover entering a round from the cover, the letter reveal,
 * dragging letters onto tiles, four solved rounds with the retry path through the hike popup, the
 * in-game buttons, the hike banner and popup, and the pacing of AdMob banners and interstitials.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
  [Fact]
  public void GameSlidesTheBoardInAndStartsRoundOneOnATapAfterEntering()
  {
    ToCover();
    // A 0.2 second wait is enough to load the game scene and start the guide voice, while the
    // board is still below its resting height of -1.5.
    string start = Do("tap buttonPlay", "wait 0.2");
    Assert.Contains("[level] SceneGame", start);
    Assert.Contains("[sound] vo-guide-id", start);
    Assert.True(At("board").y < -1.6);
    Assert.NotNull(Find("tap-text-id"));
    Assert.Null(Find("tap-text-en"));
    // The first tap does not start the round: no letters exist until a second tap after a further
    // second.
    Do("tap 0,0");
    Assert.Empty(Letters());
    Do("wait 1", "tap 0,0");
    Assert.Equal(-1.5, At("board").y, 2);
    Assert.Null(Find("popupPrescreen"));
    Assert.Equal(4, Letters().Count);
  }

  [Fact]
  public void RoundHidesTheLettersBehindTheHalterUntilTheFirstTileLands()
  {
    ToCover();
    // Half a second into round 1 the halter is still up and every letter has zero scale.
    Do("tap buttonPlay", "wait 1", "tap 0,0", "wait 0.5");
    Assert.NotNull(Find("halter"));
    Assert.All(Letters(), a => Assert.Equal(0, a.transform.localScale.x));
    // Home is tapped while the halter is up, and no level load is printed within the next 0.6
    // seconds.
    Assert.DoesNotContain("[level]", Do("tap buttonHome", "wait 0.6"));
    Do("wait 1.5");
    Assert.Null(Find("halter"));
    // The board letters and the tiles hold the same four distinct characters, possibly in a
    // different order, and neither sequence is a bad word.
    string board = string.Concat(Letters().Select(a => a.alphabet));
    string tiles = string.Concat(SceneGame.instance.puzzles.Select(p => p.alphabet));
    Assert.Equal(4, board.Distinct().Count());
    Assert.Equal(board.OrderBy(c => c), tiles.OrderBy(c => c));
    Assert.False(BadWords.IsWordBad(board) || BadWords.IsWordBad(tiles));
    // Grown letters settle at scale 0.8, and the tile captions end fully opaque.
    Assert.All(Letters(), a => Assert.Equal(0.8, a.transform.localScale.x, 2));
    Assert.All(SceneGame.instance.puzzles, p => Assert.Equal(1, p.caption.GetComponent<SpriteRenderer>().color.a, 2));
  }

  [Fact]
  public void DragLocksALetterOnItsTileAndSendsItHomeOtherwise()
  {
    ToRound();
    Alphabet[] letters = Letters().ToArray();
    Vector3 home = letters[0].transform.position;
    Puzzle other = Tile(letters[1].alphabet);
    // A drop on another letter's tile plays a pop and a wrong voice, then a second pop during the
    // half-second return. Positions are compared through ToString, so differences below its
    // printed precision are tolerated.
    string wrong = Drag(home, other.transform.position);
    Assert.Contains("[sound] sfx-muncul-pop", wrong);
    Assert.Contains("[sound] vo-wrong-", wrong);
    Assert.Contains("[sound] sfx-muncul-pop", Do("wait 0.5").Trim());
    Assert.Equal(home.ToString(), letters[0].transform.position.ToString());
    // A drop on empty board space also sends the letter home, but without the wrong voice.
    string elsewhere = Drag(home, new Vector3(0, -0.7f)) + Do("wait 0.5");
    Assert.DoesNotContain("vo-wrong", elsewhere);
    Assert.Equal(home.ToString(), letters[0].transform.position.ToString());
    Puzzle tile = Tile(letters[0].alphabet);
    // On its own tile the letter emits 30 particles, says its lowercased letter voice, becomes
    // disabled and snaps to the tile; dragging it afterwards plays no sound and does not move it.
    string right = Drag(home, tile.transform.position);
    Assert.Contains("[particles] particle(Clone) emits 30", right);
    Assert.Contains("[sound] vo-" + letters[0].alphabet.ToLower() + "-id", right);
    Assert.True(letters[0].isDisabled);
    Assert.Equal(tile.transform.position.ToString(), letters[0].transform.position.ToString());
    Assert.DoesNotContain("[sound]", Drag(tile.transform.position, home));
    Assert.Equal(tile.transform.position.ToString(), letters[0].transform.position.ToString());
  }

  [Theory]
  [InlineData(true)]
  [InlineData(false)]
  public void FourSolvedRoundsCongratulateAndRetryGoesThroughTheHikePopupWhenAdsAreReady(bool adsReady)
  {
    ToRound();
    string[] first = Letters().Select(a => a.alphabet).ToArray();
    // After the first Solve a different set of letters appears, all enabled again.
    string solved = Solve();
    Assert.Contains("[sound] vo-right-", solved);
    Assert.NotEqual(first, Letters().Select(a => a.alphabet).ToArray());
    Assert.All(Letters(), a => Assert.False(a.isDisabled));
    Solve();
    Solve();
    // The fourth solved round plays the win voice and sound and opens the congratulations popup.
    string won = Solve();
    Assert.Contains("[sound] vo-win-id", won);
    Assert.Contains("[sound] sfx-menang", won);
    Assert.NotNull(Find("popupCongrats"));
    HikeManager.instance.adsReady = adsReady;
    // The puzzle list is kept by reference so the test can tell when retry builds a new round.
    object solvedRound = SceneGame.instance.puzzles;
    Do("tap buttonRetry", "wait 0.2");
    Assert.Null(Find("popupCongrats"));
    // With ads ready, retry slides the hike popup to x 0 and keeps the solved round until the
    // popup is closed; without ads the popup stays at -100 and the new round is built at once.
    Assert.Equal(adsReady ? 0 : -100, At("hikePopup").x);
    if (adsReady)
    {
      Assert.Same(solvedRound, SceneGame.instance.puzzles);
      Do("tap buttonHikeClose");
      Assert.Equal(-100, At("hikePopup").x);
    }
    Assert.NotSame(solvedRound, SceneGame.instance.puzzles);
    Do("wait 2.5");
    // The congratulations popup is shown directly so its home button can be checked.
    SceneGame.instance.popup.SetContentAndShow(SceneGame.instance.popupCongrats);
    Assert.Contains("[level] SceneCover", Do("wait 0.5", "tap buttonCongratsHome"));
  }

  [Fact]
  public void GameButtonsGoHomeAndOpenTheTutorial()
  {
    ToRound();
    string tutorial = Do("tap buttonTutorial", "wait 0.5");
    Assert.Contains("[sound] vo-guide-id", tutorial);
    Assert.NotNull(Find("popupTutorial"));
    Do("tap buttonClose");
    Assert.Null(Find("popup"));
    // Closing the tutorial removes the popup and leaves no guide voice playing on Main's audio
    // sources.
    Assert.DoesNotContain(Find("Main").GetComponents<AudioSource>(), s => s.clip.name == "vo-guide-id" && s.isPlaying);
    Assert.Contains("[level] SceneCover", Do("tap buttonHome"));
  }

  [Fact]
  public void HikeAdsShowWrappedTitlesWithIconsAndMoveTheBannerAsideForThePopup()
  {
    ToRound();
    // Hike titles come with a line break inserted, and each ad carries its own icon sprite.
    Assert.Equal("[ADS] Learn to count from one to ten\nwith a friendly band of monsters", Find("hikeBanner").GetComponent<HikeBannerBoci>().text.text);
    Assert.Equal("ad-counting", Find("hikeBanner").GetComponent<HikeBannerBoci>().icon.sprite.name);
    HikePopupBoci popup = SceneGame.instance.hikePopup;
    Assert.Equal("[ADS] Colours and shapes for\nlittle hands", popup.text.text);
    Assert.Equal("ad-colours", popup.icon.sprite.name);
    string later = Do("wait 30");
    // Over 30 seconds exactly two impressions are logged.
    Assert.Equal(2, later.Split("[hike] impression").Length - 1);
    Assert.Contains("[url] https://example.com/apps/", Do("tap hikeBanner"));
    // While the popup shown before a game is up, the banner content moves out to x -100; closing
    // the popup returns it to 0.
    SceneGame.instance.ShowAdsBeforeGame();
    Do("wait 0.1");
    Assert.Equal(-100, Find("hikeBanner").transform.Find("content").localPosition.x);
    Do("tap buttonHikeClose", "wait 0.1");
    Assert.Equal(0, Find("hikeBanner").transform.Find("content").localPosition.x);
  }

  [Fact]
  public void AdMobBannerLoadsHiddenAndInterstitialsShowEverySecondCallWhenLoaded()
  {
    // InterstitialAd.fill is static, so the finally block restores it for later tests.
    InterstitialAd.fill = false;
    try
    {
      string start = Do("wait 0.1");
      // At start-up the banner loads and is hidden at once; line endings are normalised before
      // matching.
      Assert.Contains("[admob] banner loaded\n[admob] banner hidden", start.Replace("\r", ""));
      Assert.Contains("[admob] banner shown", Capture(() => AdsManager.instance.ShowBanner()));
      Assert.Contains("[admob] banner hidden", Capture(() => AdsManager.instance.HideBanner()));
      // Unfilled, no call shows anything. Counting every call here, the fourth and sixth show once
      // filled while the third and fifth stay silent; the seventh passes false and shows although
      // it is odd-numbered.
      Assert.Equal("", Capture(() => AdsManager.instance.ShowInterstitial()) + Capture(() => AdsManager.instance.ShowInterstitial()));
      InterstitialAd.fill = true;
      Assert.Equal("", Capture(() => AdsManager.instance.ShowInterstitial()));
      Assert.Contains("[admob] interstitial shown", Capture(() => AdsManager.instance.ShowInterstitial()));
      Assert.Equal("", Capture(() => AdsManager.instance.ShowInterstitial()));
      Assert.Contains("[admob] interstitial shown", Capture(() => AdsManager.instance.ShowInterstitial()));
      Assert.Contains("[admob] interstitial shown", Capture(() => AdsManager.instance.ShowInterstitial(false)));
    }
    finally
    {
      InterstitialAd.fill = true;
    }
  }
}
