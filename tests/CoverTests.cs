/*
 * Xunit tests that drive the game by script steps through GameTest's Do, such as "wait", "tap",
 * "back" and "answer", and check the text Do returns, whether objects exist through Find, and
 * positions through At. Most tests first reach the cover with ToCover. Waits are chosen so a tween
 * or level change has just finished, or has not yet finished, at the moment of the check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoverTests : GameTest
{
  [Fact]
  public void SplashStartsTheSessionAndLoadsTheCoverAfterThreeSeconds()
  {
    // The wait is split into 2.9 s and 0.3 s so the cover load is seen only once three seconds
    // have passed.
    string splash = Do("wait 2.9");
    Assert.Contains("[analytics] session UA-00000000-0", splash);
    Assert.DoesNotContain("[level] SceneCover", splash);
    Assert.Contains("[level] SceneCover", Do("wait 0.3"));
  }

  [Fact]
  public void LevelChangeBlocksInputUntilTheNewLevelHasEntered()
  {
    ToCover();
    // Main's box stays disabled while the cover is idle and is enabled from the moment a level
    // change starts.
    BoxCollider2D blocker = Find("Main").GetComponent<BoxCollider2D>();
    Assert.False(blocker.enabled);
    Do("tap buttonPlay");
    Assert.True(blocker.enabled);
    Assert.NotNull(Find("SceneCover"));
    // A tap that comes while the blocker is on must open nothing.
    Do("tap buttonInfo", "wait 0.1");
    Assert.Null(Find("popupParentNotes"));
    // After 0.5 s more the old cover is gone and the blocker is off again.
    Do("wait 0.5");
    Assert.Null(Find("SceneCover"));
    Assert.False(blocker.enabled);
  }

  [Fact]
  public void BackKeyAsksInTheLanguageAndOnlyYesQuits()
  {
    ToCover();
    Assert.Contains("[dialog] Keluar dari Aplikasi: Anda yakin untuk keluar dari aplikasi? [No] [Yes]", Do("back"));
    // The neutral answer closes the dialog without quitting; only the positive answer quits.
    Do("answer neutral", "wait 0.1");
    Assert.False(Engine.quit);
    Do("back");
    Assert.Contains("[app] quit", Do("answer positive"));
    Assert.True(Engine.quit);
  }

  [Fact]
  public void IntroBringsTheTitleCharactersButtonsAndPanelsIn()
  {
    // At 3.2 s the title is still at y 5; by 6.5 s in all it has settled at 1.35.
    string intro = Do("wait 3.2");
    Assert.Equal(5, At("title").y, 2);
    intro += Do("wait 3.3");
    Assert.Contains("[admob] banner hidden", intro);
    Assert.Contains("[sound] vo-title-id", intro);
    Assert.Equal(1.35, At("title").y, 2);
    Assert.Null(Find("boci2"));
    Assert.Equal(-2.28, At("boci3").x, 2);
    Assert.Equal(-1.26, At("boci4").y, 2);
    Assert.Equal(1, Find("boci4").GetComponent<SpriteRenderer>().color.a, 2);
    Assert.Equal(0, At("buttons").y, 2);
    Assert.Equal(new Vector3(-4.27f, 2.4f, -1).ToString(), At("iconBoci").ToString());
    Assert.Equal(new Vector3(4.27f, 2.4f, -1).ToString(), At("panelLanguage").ToString());
    // The play button's scale is sampled over five 0.1 s frames; a peak between 1.01 and 1.05
    // shows a small pulse.
    float largest = 0;
    for (int i = 0; i < 5; i++)
    {
      Do("wait 0.1");
      largest = System.Math.Max(largest, Find("buttonPlay").transform.localScale.x);
    }
    Assert.InRange(largest, 1.01f, 1.05f);
  }

  [Fact]
  public void OtherLanguageButtonSwitchesAndReloadsTheCover()
  {
    ToCover();
    Assert.Null(Find("buttonLanguageId"));
    // Five seconds cover the reload and the new cover's voice.
    string reload = Do("tap buttonLanguageEn", "wait 5");
    Assert.Contains("[level] SceneCover", reload);
    Assert.Contains("[sound] vo-title-en", reload);
    Assert.Equal(Globals.Language.en, Globals.instance.language);
    Assert.NotNull(Find("titleImageEn"));
    Assert.Null(Find("titleImageId"));
    Assert.NotNull(Find("buttonLanguageId"));
    Assert.Null(Find("buttonLanguageEn"));
  }

  [Fact]
  public void PressingACharacterAnimatesItAndPlaysAFunnySoundOnce()
  {
    ToCover();
    // Only the prefix is checked, so any of the funny sounds passes.
    Assert.Contains("[sound] sfx-funny-", Do("tap boci1"));
    Animator head = Find("boci1").transform.Find("head").GetComponent<Animator>();
    Assert.True(head.GetBool("idle"));
    // One frame of input goes straight to the engine at the last pointer position, then the game
    // runs for 0.1 s.
    Engine.SetInput(Input.mousePosition, true, false, false);
    Engine.Frame(0.1f);
    Assert.True(head.GetBool("active"));
    Assert.False(head.GetBool("idle"));
    // A tap at once after the first plays no sound; after a one-second wait a tap plays one again.
    Assert.DoesNotContain("[sound]", Do("tap boci1"));
    Assert.Contains("[sound] sfx-funny-", Do("wait 1", "tap boci1"));
  }

  [Fact]
  public void CoverButtonsOpenTheirContentInTheOnePopup()
  {
    ToCover();
    // Each pair is a cover button and the popup part it must open; the close button must then
    // remove the whole popup.
    foreach (string[] pair in new[] { new[] { "buttonHelp", "popupTutorial" }, new[] { "buttonInfo", "popupParentNotes" },
      new[] { "buttonCredits", "popupCredits" }, new[] { "buttonMoreApps", "popupListApps" } })
    {
      Do("tap " + pair[0], "wait 0.5");
      Assert.NotNull(Find(pair[1]));
      Do("tap buttonClose", "wait 0.1");
      Assert.Null(Find("popup"));
    }
  }

  [Fact]
  public void ParentNotesPageThroughThreeImagesOfTheLanguage()
  {
    ToCover();
    // Waiting 6.5 s covers the reload and intro so the notes open in English.
    Do("tap buttonLanguageEn", "wait 6.5", "tap buttonInfo", "wait 0.5");
    SpriteRenderer page = Find("popupParentNotes").transform.Find("content").GetComponent<SpriteRenderer>();
    Assert.Equal("Parent Notes/text-01-en", page.sprite.name);
    // Prev is absent on the first page and next on the third.
    Assert.Null(Find("prev"));
    Do("tap next");
    Assert.Equal("Parent Notes/text-02-en", page.sprite.name);
    Assert.NotNull(Find("prev"));
    Do("tap next");
    Assert.Equal("Parent Notes/text-03-en", page.sprite.name);
    Assert.Null(Find("next"));
    Do("tap prev");
    Assert.Equal("Parent Notes/text-02-en", page.sprite.name);
    Assert.NotNull(Find("next"));
  }

  [Fact]
  public void TutorialSpeaksAndLoopsTheHandAndLetterUntilHidden()
  {
    ToCover();
    Assert.Contains("[sound] vo-guide-id", Do("tap buttonHelp"));
    Do("tap buttonClose");
    // Closing the tutorial must stop its voice on Main's sources.
    Assert.DoesNotContain(Find("Main").GetComponents<AudioSource>(), s => s.clip.name == "vo-guide-id" && s.isPlaying);
    Do("tap buttonHelp", "wait 1.2");
    // The hand and the letter swing between x -1.5 and 1.5; each wait lands on one end of the
    // swing.
    Assert.Equal(-1.5, At("hand").x, 1);
    Do("wait 1");
    Assert.Equal(1.5, At("huruf").x, 1);
    Do("wait 1.1");
    Assert.Equal(-1.5, At("huruf").x, 1);
    Do("wait 1");
    Assert.Equal(-1.5, At("hand").x, 1);
  }

  [Fact]
  public void MoreAppsAsksInTheLanguageAndDownloadOpensTheAddress()
  {
    ToCover();
    Do("tap buttonMoreApps", "wait 0.5");
    // Neutral closes the dialog without opening an address; positive opens the app's address.
    Assert.Contains("[dialog] Belajar Berhitung: Berhitung satu sampai sepuluh. [Tutup] [Unduh]", Do("tap appCounting"));
    Assert.DoesNotContain("[url]", Do("answer neutral"));
    Do("tap appCounting");
    Assert.Contains("[url] https://example.com/apps/counting", Do("answer positive"));
  }

  [Fact]
  public void LikeOpensThePage()
  {
    ToCover();
    Do("tap buttonCredits", "wait 0.5");
    Assert.Contains("[url] https://www.facebook.com/examplepage", Do("tap buttonLike"));
  }
}
