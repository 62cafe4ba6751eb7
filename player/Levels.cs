// The host's part of the three levels: there are no scene files, so each builder makes the objects
// that src/ finds by name or through its public fields and wires them as the inspector would.
// Positions are in world units on a stage of about 8 x 4.8; a smaller z is nearer the camera.
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Builds the three levels in code: Register maps each level name to a builder that the engine's
/// loader runs, and each builder creates named objects and fills their components' public fields so
/// they point at one another. Node makes a child at a local position, with an optional sprite of
/// the same name, and the other helpers add colliders, gestures, tween events or wiring on top of
/// it. Splashscreen also makes the main object that holds the camera and the managers. Cover and
/// Game each make a root with a Scene, a shared popup whose contents start inactive, and their own
/// screen objects. Game's prototypes are taken out of the roots by Engine.Prefab, so only copies of
/// them take part in a level.
/// </summary>
public static class Levels
{
  public static void Register()
  {
    // Engine.Load indexes this dictionary with the name given to Application.LoadLevel, so every
    // name that is loaded must have a key here, or the lookup throws.
    Engine.levels["SceneSplashscreen"] = Splashscreen;
    Engine.levels["SceneCover"] = Cover;
    Engine.levels["SceneGame"] = Game;
  }

  static void Splashscreen()
  {
    // The persistent object: camera, the managers, and SceneManager's screen-wide blocker.
    GameObject main = Node("Main", null, 0, 0, -10);
    main.AddComponent<Camera>();
    main.AddComponent<Globals>();
    // At 100 x 100 the box is far larger than the stage of about 8 x 4.8, so every pointer
    // position falls inside it.
    Box(main, 100, 100);
    main.AddComponent<SceneManager>();
    main.AddComponent<ScreenResolutionManager>();
    main.AddComponent<AdsManager>();
    // LoadFromGroup picks a random name from the array under a key, so each group that is played
    // must appear here with at least one clip name.
    main.AddComponent<SoundManager>().groups = new Dictionary<string, string[]>
    {
      { "funny", new[] { "sfx-funny-1", "sfx-funny-2", "sfx-funny-3" } },
      { "wrong-id", new[] { "vo-wrong-1-id", "vo-wrong-2-id" } },
      { "wrong-en", new[] { "vo-wrong-1-en", "vo-wrong-2-en" } },
      { "right-id", new[] { "vo-right-1-id", "vo-right-2-id" } },
      { "right-en", new[] { "vo-right-1-en", "vo-right-2-en" } },
      { "win-id", new[] { "vo-win-id" } },
      { "win-en", new[] { "vo-win-en" } },
    };
    // showAds advances with (current + 1) % count, so the ads are shown in the order they are
    // added: index 0, then 1, then back to 0.
    HikeManager hike = main.AddComponent<HikeManager>();
    hike.inventory.Add(new HikeManager.Ad { title = "Learn to count from one to ten with a friendly band of monsters", url = "https://example.com/apps/counting", icon = Art("ad-counting") });
    hike.inventory.Add(new HikeManager.Ad { title = "Colours and shapes for little hands", url = "https://example.com/apps/colours", icon = Art("ad-colours") });

    GameObject root = SceneRoot("SceneSplashscreen", "OnEnterComplete");
    root.AddComponent<SceneSplashscreen>();
    Node("logo", root, 0, 0, 0, "logo");
  }

  static void Cover()
  {
    GameObject root = SceneRoot("SceneCover", "OnEnterComplete");
    SceneCover cover = root.AddComponent<SceneCover>();
    // Each language button shares its position with a Disabled twin that has only a sprite, with
    // no collider or gestures, so whichever of the two is active shows in that spot.
    Node("iconBoci", root, 0, 0, -1, "iconBoci");
    GameObject panel = Node("panelLanguage", root, 0, 0, -1);
    Btn("buttonLanguageId", panel, -1.3f, -0.5f);
    Node("buttonLanguageIdDisabled", panel, -1.3f, -0.5f, 0, "buttonLanguageIdDisabled");
    Btn("buttonLanguageEn", panel, -0.5f, -0.5f);
    Node("buttonLanguageEnDisabled", panel, -0.5f, -0.5f, 0, "buttonLanguageEnDisabled");

    cover.title = Node("title", root, 0, 1.35f, 0);
    // Both language images sit at the title's origin, one on top of the other.
    GameObject titleImage = Node("titleImage", cover.title);
    Node("titleImageEn", titleImage, 0, 0, 0, "titleImageEn");
    Node("titleImageId", titleImage, 0, 0, 0, "titleImageId");
    cover.boci1 = Boci("boci1", root, -3.4f, -1.5f, true);
    // boci2 is not touchable, so it gets only its sprite; boci3 sits on the same spot but gets a
    // collider, gestures and animated head and body.
    cover.boci2 = Boci("boci2", root, -2.28f, -0.45f, false);
    cover.boci3 = Boci("boci3", root, -2.28f, -0.45f, true);
    cover.boci4 = Boci("boci4", root, 3f, -1.26f, true);

    cover.buttons = Node("buttons", root);
    cover.buttonPlay = Btn("buttonPlay", cover.buttons, 0, -0.3f);
    // The behaviour sits on the buttons container rather than on the root, and its button fields
    // are set on the following lines.
    CoverButtonsBehavior behavior = cover.buttons.AddComponent<CoverButtonsBehavior>();
    behavior.buttonHelp = Btn("buttonHelp", cover.buttons, -1.2f, -1.8f);
    behavior.buttonInfo = Btn("buttonInfo", cover.buttons, 0, -1.8f);
    behavior.buttonCredits = Btn("buttonCredits", cover.buttons, 1.2f, -1.8f);
    behavior.buttonMoreApps = Btn("buttonMoreApps", cover.buttons, 1.6f, -0.3f);
    // Content makes each child of this one popup inactive at z -1 in front of it, so the four
    // contents share one backdrop and one close button.
    Popup popup = behavior.popup = MakePopup(root);

    behavior.popupCredits = Content("popupCredits", popup);
    ButtonLike like = behavior.popupCredits.AddComponent<ButtonLike>();
    like.likeButton = Btn("buttonLike", behavior.popupCredits, 0, -1.2f);

    behavior.popupTutorial = Tutorial(popup);

    behavior.popupListApps = Content("popupListApps", popup);
    // Each 1.5-wide tile centred at x -1.2 or 1.2 spans -1.95 to -0.45 or 0.45 to 1.95, so the two
    // hit boxes never overlap.
    App("appCounting", behavior.popupListApps, -1.2f, "https://example.com/apps/counting",
      "Belajar Berhitung", "Learn to Count", "Berhitung satu sampai sepuluh.", "Count from one to ten.");
    App("appColours", behavior.popupListApps, 1.2f, "https://example.com/apps/colours",
      "Warna dan Bentuk", "Colours and Shapes", "Mengenal warna dan bentuk.", "Meet colours and shapes.");

    behavior.popupParentNotes = Content("popupParentNotes", popup);
    PopupParentNotes notes = behavior.popupParentNotes.AddComponent<PopupParentNotes>();
    notes.next = Btn("next", behavior.popupParentNotes, 2.5f, -1.6f);
    notes.prev = Btn("prev", behavior.popupParentNotes, -2.5f, -1.6f);
    notes.content = Node("content", behavior.popupParentNotes, 0, 0.2f, -0.1f);
    // The renderer is added with no sprite assigned here.
    notes.content.AddComponent<SpriteRenderer>();
  }

  static void Game()
  {
    // Built first, so that its Awake keeps its place before SceneGame's Awake shows it.
    GameObject banner = Node("hikeBanner", null, 0, 2f, -1);
    Box(banner, 4, 0.7f);
    // The gesture sits on the banner itself, because Gesture only reacts when the collider it hits
    // belongs to its own object.
    banner.AddComponent<TapGesture>();
    HikeBannerBoci hikeBanner = banner.AddComponent<HikeBannerBoci>();
    hikeBanner.content = Node("content", banner);
    hikeBanner.icon = Node("icon", hikeBanner.content, -1.7f, 0, -0.1f).AddComponent<SpriteRenderer>();
    hikeBanner.text = Node("text", hikeBanner.content, 0.3f, 0, -0.1f).AddComponent<TextMesh>();

    GameObject root = SceneRoot("SceneGame", "InitGame");
    SceneGame game = root.AddComponent<SceneGame>();
    // SceneRoot has already added this Scene to the root.
    game.scene = root.GetComponent<Scene>();
    game.hikeBanner = hikeBanner;
    GameObject board = Node("board", root, 0, -1.5f, 1, "board");
    game.boardBoxes = new Transform[4];
    // x = (-280.75 + i * 187.25) / 100 gives -2.8075, -0.935, 0.9375 and 2.81, centring the boxes
    // about zero in steps of 1.8725, relative to the board at y -1.5 and z 1.
    for (int i = 0; i < 4; i++) game.boardBoxes[i] = Node("box" + i, board, (-280.75f + i * 187.25f) / 100, 0, 0, "box").transform;
    Node("alphabetContainer", root);
    Node("particleContainer", root);
    // When active, the halter's stage-wide box at z -4 lies in front of the board and the letters,
    // so by the gestures' front-most hit test it takes the pointer.
    game.halter = Node("halter", root, 0, 0, -4);
    Box(game.halter, 100, 100);
    game.halter.SetActive(false);

    GameObject alphabet = Node("Alphabet", null);
    Box(alphabet, 1.2f, 1.2f);
    // The prototype is built as a root and then taken out by Engine.Prefab, so it is not listed,
    // updated or woken; Instantiate remaps caption to the copy's own child.
    game.alphabetPrefab = alphabet.AddComponent<Alphabet>();
    game.alphabetPrefab.caption = Node("caption", alphabet, 0, 0, -0.1f);
    game.alphabetPrefab.caption.AddComponent<SpriteRenderer>();
    Engine.Prefab(alphabet);
    GameObject puzzle = Node("Puzzle", null);
    // Unlike Alphabet, Puzzle gets no collider.
    game.puzzlePrefab = puzzle.AddComponent<Puzzle>();
    game.puzzlePrefab.caption = Node("caption", puzzle);
    game.puzzlePrefab.caption.AddComponent<SpriteRenderer>();
    Engine.Prefab(puzzle);
    game.particlePrefab = Particle("particle", null);
    Engine.Prefab(game.particlePrefab.gameObject);

    game.buttonHome = Btn("buttonHome", root, 0, 0, -1);
    game.buttonTutorial = Btn("buttonTutorial", root, 0, 0, -1);
    game.popup = MakePopup(root);
    game.popupPrescreen = Content("popupPrescreen", game.popup);
    Node("tap-text-id", game.popupPrescreen, 0, 0, 0, "tap-text-id");
    Node("tap-text-en", game.popupPrescreen, 0, 0, 0, "tap-text-en");
    game.popupCongrats = Content("popupCongrats", game.popup);
    PopupCongratulations congrats = game.popupCongrats.AddComponent<PopupCongratulations>();
    // The congratulations content points back to the same popup it lives in.
    congrats.popup = game.popup;
    congrats.buttonRetry = Btn("buttonRetry", game.popupCongrats, -0.8f, -1.2f);
    congrats.buttonHome = Btn("buttonCongratsHome", game.popupCongrats, 0.8f, -1.2f);
    congrats.particle = Particle("congratsParticle", game.popupCongrats);
    game.popupTutorial = Tutorial(game.popup);

    GameObject hikePopup = Node("hikePopup", root, 0, 0, 0, "hikePopup");
    Box(hikePopup, 5, 3);
    hikePopup.AddComponent<TapGesture>();
    hikePopup.AddComponent<ReleaseGesture>();
    game.hikePopup = hikePopup.AddComponent<HikePopupBoci>();
    game.hikePopup.content = Node("content", hikePopup);
    game.hikePopup.icon = Node("icon", game.hikePopup.content, -1.6f, 0, -0.1f).AddComponent<SpriteRenderer>();
    game.hikePopup.text = Node("text", game.hikePopup.content, 0.4f, 0, -0.1f).AddComponent<TextMesh>();
    // The close button sits at the popup's upper right, at z -0.5, in front of its content.
    game.hikePopup.buttonClose = Btn("buttonHikeClose", hikePopup, 2.2f, 1.2f, -0.5f);
  }

  static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string sprite = null)
  {
    GameObject g = new GameObject(name);
    // The parent is set before the position, so x, y and z are local to the parent, or world
    // coordinates for a root.
    if (parent != null) g.transform.parent = parent.transform;
    g.transform.localPosition = new Vector3(x, y, z);
    if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = Art(sprite);
    return g;
  }

  /// <summary>Scene art: a blank placeholder known by its name.</summary>
  static Sprite Art(string name)
  {
    return new Sprite { name = name };
  }

  static void Box(GameObject g, float width, float height)
  {
    g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
  }

  static void Gestures(GameObject g)
  {
    g.AddComponent<TapGesture>();
    g.AddComponent<PressGesture>();
    g.AddComponent<ReleaseGesture>();
  }

  static Button Btn(string name, GameObject parent, float x, float y, float z = -0.1f)
  {
    // The button's sprite has the button's own name; the default z of -0.1 puts it just in front
    // of its parent.
    GameObject g = Node(name, parent, x, y, z, name);
    Box(g, 0.8f, 0.8f);
    Gestures(g);
    return g.AddComponent<Button>();
  }

  static void Tween(GameObject g, string tweenName, string method, params object[] values)
  {
    iTweenEvent e = g.AddComponent<iTweenEvent>();
    e.tweenName = tweenName;
    e.method = method;
    // iTween.Hash reads the values as alternating key and value pairs, so every call must pass
    // them in pairs.
    e.values = iTween.Hash(values);
  }

  /// <summary>A level's root: Scene with its enter and exit tweens, which move it by nothing.</summary>
  static GameObject SceneRoot(string name, string onEntered)
  {
    GameObject root = Node(name, null);
    // With a zero amount, the 0.5 s time only delays the call to onEntered.
    Tween(root, "enterBegin", "MoveBy", "amount", Vector3.zero, "time", 0.5f, "oncomplete", onEntered);
    Tween(root, "exitBegin", "MoveBy", "amount", Vector3.zero, "time", 0.5f, "oncomplete", "OnExitComplete");
    root.AddComponent<Scene>();
    return root;
  }

  static GameObject Boci(string name, GameObject parent, float x, float y, bool touchable)
  {
    // The sprites are named after the object, plus -head and -body for the animated parts.
    GameObject g = Node(name, parent, x, y, 0, name);
    if (touchable)
    {
      Box(g, 1, 1.4f);
      g.AddComponent<PressGesture>();
      g.AddComponent<ReleaseGesture>();
      Node("head", g, 0, 0.4f, -0.1f, name + "-head").AddComponent<Animator>();
      Node("body", g, 0, -0.2f, -0.05f, name + "-body").AddComponent<Animator>();
    }
    return g;
  }

  static ParticleSystem Particle(string name, GameObject parent)
  {
    GameObject g = Node(name, parent);
    g.AddComponent<Renderer>();
    return g.AddComponent<ParticleSystem>();
  }

  /// <summary>The popup, hidden, with a backdrop that keeps taps from what lies behind it.</summary>
  static Popup MakePopup(GameObject parent)
  {
    // The popup lies at z -5 and the close button at z -2 relative to it, near the stage's upper
    // right corner.
    GameObject g = Node("popup", parent, 0, 0, -5, "popup");
    Box(g, 100, 100);
    Popup popup = g.AddComponent<Popup>();
    Button close = Btn("buttonClose", g, 3.2f, 1.8f, -2);
    ButtonPopupClose closer = close.gameObject.AddComponent<ButtonPopupClose>();
    closer.button = close;
    closer.popup = popup;
    // It is switched off only after wiring. Activate only walks into children that are active, so
    // nothing under the popup wakes until it is shown.
    g.SetActive(false);
    return popup;
  }

  static GameObject Content(string name, Popup popup)
  {
    GameObject g = Node(name, popup.gameObject, 0, 0, -1, name);
    // Each content starts hidden, and Content returns it for the caller to add components to.
    g.SetActive(false);
    return g;
  }

  /// <summary>The hand moves to the letter, the letter grows and moves to its place, and both
  /// start again: MoveToHuruf ends in MoveToTarget, which ends in Reset.</summary>
  static GameObject Tutorial(Popup popup)
  {
    GameObject g = Content("popupTutorial", popup);
    PopupTutorial tutorial = g.AddComponent<PopupTutorial>();
    Node("text-id", g, 0, 1.5f, -0.1f, "tutorial-text-id");
    Node("text-en", g, 0, 1.5f, -0.1f, "tutorial-text-en");
    tutorial.huruf = Node("huruf", g, -1.5f, -0.5f, -0.2f, "huruf");
    // The copies are bare transforms placed at the same start points as huruf and hand.
    tutorial.hurufCopy = Node("hurufCopy", g, -1.5f, -0.5f, -0.2f).transform;
    tutorial.hand = Node("hand", g, -0.5f, -1.5f, -0.3f, "hand");
    tutorial.handCopy = Node("handCopy", g, -0.5f, -1.5f, -0.3f).transform;
    // oncompletetarget sends the callback to the popupTutorial object rather than to the hand.
    Tween(tutorial.hand, "MoveToHuruf", "MoveTo", "x", -1.5f, "y", -0.6f, "time", 1f, "oncomplete", "MoveToTarget", "oncompletetarget", g);
    Tween(tutorial.huruf, "ScaleUp", "ScaleTo", "scale", Vector3.one, "time", 0.3f);
    // The letter travels from (-1.5, -0.5) to (1.5, 0.3) in one second.
    Tween(tutorial.huruf, "MoveToTarget", "MoveTo", "x", 1.5f, "y", 0.3f, "time", 1f, "oncomplete", "Reset", "oncompletetarget", g);
    return g;
  }

  static void App(string name, GameObject parent, float x, string url, string titleId, string titleEn, string descriptionId, string descriptionEn)
  {
    GameObject g = Node(name, parent, x, 0, -0.1f, name);
    Box(g, 1.5f, 1.5f);
    Gestures(g);
    ButtonApp app = g.AddComponent<ButtonApp>();
    // Only the Android URL is set.
    app.URLAndroid = url;
    app.titleID = titleId;
    app.titleEN = titleEn;
    app.descriptionID = descriptionId;
    app.descriptionEN = descriptionEn;
  }
}
