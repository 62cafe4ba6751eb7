/*
 * Runs the cover screen's intro and its touch reactions. Awake caches two child transforms. Start
 * then parks the title, characters, buttons, icon and language panel out of view and calls
 * StartAnimation. StartAnimation drops the title, and iTween then calls TitleDrop_OnComplete,
 * which swaps boci2 for boci3, fades boci4 in and slides the other elements back into place.
 * Tapping a language button stores the choice and reloads this scene, so UpdateLanguage picks the
 * matching buttons and title image. Pressing a boci switches its head and body animators to active
 * and starts a random "funny" sound unless that boci's last sound is still playing.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;

public class SceneCover : MonoBehaviour
{
  public Button buttonPlay;
  public GameObject title;
  public GameObject boci1;
  public GameObject boci2;
  public GameObject boci3;
  public GameObject boci4;
  public GameObject buttons;
  private Transform iconBoci;
  private Transform panelLanguage;
  /// <summary>
  /// Maps a boci GameObject to the AudioSource last started for it, so a repeated press does not
  /// overlap a sound that is still playing.
  /// </summary>
  public Hashtable bociAudios = new Hashtable();

  // Use this for initialization
  void Awake()
  {
    // Awake runs before OnEnable, which subscribes to buttons found under panelLanguage, so these
    // must be cached here.
    iconBoci = transform.Find("iconBoci");
    panelLanguage = transform.Find("panelLanguage");
  }

  // Use this for initialization
  void Start()
  { 
    // Puts the icon and the panel at the top corners first, so the next two offsets are measured
    // from there.
    ScreenResolutionManager_OnResize();
  
    // Pushes the icon 2 units left and the panel 2 units right; the MoveBy calls in
    // TitleDrop_OnComplete move them back by the same 2 units.
    iconBoci.Translate(new Vector3(-2, 0));
    panelLanguage.Translate(new Vector3(2, 0));
        
    // y = 5 is above the top edge at the default stage height of 4.8 (half-height 2.4), so the
    // title can drop in.
    title.transform.position = new Vector3(title.transform.position.x, 5, title.transform.position.z);
    // boci3 waits far outside the view until the title lands.
    boci3.transform.position = new Vector3(-100, -100, -100);
    // Time 0 makes boci4 invisible at once; TitleDrop_OnComplete later fades it in while moving it
    // to y -1.26.
    iTween.FadeTo(boci4, 0, 0);
    boci4.transform.Translate(new Vector3(0, -0.8f));
    // Starts the button group below the view; it slides to the origin after the title drops.
    buttons.transform.position = new Vector3(0, -4, 0);
    // Pulses the play button between its scale and 1.05 with no end.
    iTween.ScaleTo(buttonPlay.gameObject, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1.05f), "time", 0.4f, "easetype", iTween.EaseType.easeInCirc, "looptype", iTween.LoopType.pingPong));   
    
    // Called before the animation starts, so the title image for the current language is the one
    // that drops.
    UpdateLanguage();
    StartAnimation();
  }

  void OnEnable()
  {
    Debug.Log("SceneCover enabled");

    ScreenResolutionManager.instance.OnResizeEvent += ScreenResolutionManager_OnResize;     
    buttonPlay.OnTapEvent += ButtonPlay_OnTap;
    panelLanguage.Find("buttonLanguageId").GetComponent<Button>().OnTapEvent += ButtonLanguageId_OnTap;
    panelLanguage.Find("buttonLanguageEn").GetComponent<Button>().OnTapEvent += ButtonLanguageEn_OnTap;
    // Only boci1, boci3 and boci4 get touch handlers; boci2 is hidden once the title lands.
    boci1.GetComponent<PressGesture>().Pressed += Boci_OnPress;
    boci1.GetComponent<ReleaseGesture>().Released += Boci_OnRelease;
    boci3.GetComponent<PressGesture>().Pressed += Boci_OnPress;
    boci3.GetComponent<ReleaseGesture>().Released += Boci_OnRelease;
    boci4.GetComponent<PressGesture>().Pressed += Boci_OnPress;
    boci4.GetComponent<ReleaseGesture>().Released += Boci_OnRelease;
  }

  void OnDisable()
  {
    Debug.Log("SceneCover disabled");

    ScreenResolutionManager.instance.OnResizeEvent -= ScreenResolutionManager_OnResize;    
    buttonPlay.OnTapEvent -= ButtonPlay_OnTap;
    boci1.GetComponent<PressGesture>().Pressed -= Boci_OnPress;
    boci1.GetComponent<ReleaseGesture>().Released -= Boci_OnRelease;
    boci3.GetComponent<PressGesture>().Pressed -= Boci_OnPress;
    boci3.GetComponent<ReleaseGesture>().Released -= Boci_OnRelease;
    boci4.GetComponent<PressGesture>().Pressed -= Boci_OnPress;
    boci4.GetComponent<ReleaseGesture>().Released -= Boci_OnRelease;
  }

  // Update is called once per frame
  void Update()
  {
  }

  private void StartAnimation()
  {   
    AdsManager.instance.HideBanner();
    // The title falls to y 1.350536 over 0.7 s after a 1 s delay; oncompletetarget makes iTween
    // send TitleDrop_OnComplete to this object, which continues the intro.
    iTween.MoveTo(title, iTween.Hash("y", 1.350536f, "time", 0.7f, "easetype", iTween.EaseType.easeInExpo, "delay", 1.0f, "oncomplete", "TitleDrop_OnComplete", "oncompletetarget", gameObject));
  }

  void TitleDrop_OnComplete()
  {
    // boci2 is replaced by boci3, which moves from its parked spot to its visible position.
    boci2.transform.position = new Vector3(-100, -100, -100);
    boci2.SetActive(false);
    boci3.transform.position = new Vector3(-2.277429f, -0.4476122f, 0);
    // The enum name is appended, giving "vo-title-en" or "vo-title-id".
    SoundManager.PlaySFX("vo-title-" + Globals.instance.language.ToString(), false);
    iTween.MoveTo(boci4, iTween.Hash("y", -1.26f, "time", 0.4f, "delay", 0.1f, "easetype", iTween.EaseType.easeInExpo));
    iTween.FadeTo(boci4, iTween.Hash("alpha", 1.0f, "time", 0.4f, "delay", 0.1f, "easetype", iTween.EaseType.easeInExpo));
    // Arrives at the origin 0.5 s after the title lands, overshooting slightly because of
    // easeOutBack.
    iTween.MoveTo(buttons, iTween.Hash("position", Vector3.zero, "time", 0.8f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    iTween.MoveBy(iconBoci.gameObject, iTween.Hash("amount", new Vector3(2, 0, 0), "time", 0.8f, "delay", 0.5f));
    iTween.MoveBy(panelLanguage.gameObject, iTween.Hash("amount", new Vector3(-2, 0, 0), "time", 0.8f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
  }

  public void ButtonPlay_OnTap()
  {
    SceneManager.instance.ChangeScene("SceneGame");
  }

  /// <summary>
  /// Finds the children by name again, and each if skips a missing child. Example: an 8 × 4.8 stage
  /// puts the icon at (-4, 2.4) and the panel at (4, 2.4).
  /// </summary>
  void ScreenResolutionManager_OnResize()
  {  
    Transform iconBoci = transform.Find("iconBoci");
    if (iconBoci)
    {
      iconBoci.transform.position = new Vector3(-ScreenResolutionManager.stageWidth / 2, ScreenResolutionManager.stageHeight / 2, iconBoci.transform.position.z);
    }

    Transform panelLanguage = transform.Find("panelLanguage");
    if (panelLanguage)
    {
      panelLanguage.transform.position = new Vector3(ScreenResolutionManager.stageWidth / 2, ScreenResolutionManager.stageHeight / 2, panelLanguage.transform.position.z);
    }
  }

  void OnEnterComplete()
  {
    // Turns off SceneManager's BoxCollider2D, which ChangeScene turns on through StopEvents.
    SceneManager.instance.EnableEvents();
  }

  void UpdateLanguage()
  {
    // Each language shows the other language's button as tappable and its own as the disabled
    // variant; with en, buttonLanguageId and buttonLanguageEnDisabled are visible.
    panelLanguage.Find("buttonLanguageId").gameObject.SetActive(Globals.instance.language == Globals.Language.en);
    panelLanguage.Find("buttonLanguageIdDisabled").gameObject.SetActive(Globals.instance.language == Globals.Language.id);
    panelLanguage.Find("buttonLanguageEn").gameObject.SetActive(Globals.instance.language == Globals.Language.id);
    panelLanguage.Find("buttonLanguageEnDisabled").gameObject.SetActive(Globals.instance.language == Globals.Language.en);

    title.transform.Find("titleImage").Find("titleImageEn").gameObject.SetActive(Globals.instance.language == Globals.Language.en);
    title.transform.Find("titleImage").Find("titleImageId").gameObject.SetActive(Globals.instance.language == Globals.Language.id);
  }

  void ButtonLanguageId_OnTap()
  {
    Globals.instance.language = Globals.Language.id;
    // Reloading the cover runs Start again, so UpdateLanguage and the title voice use the new
    // language.
    SceneManager.instance.ChangeScene("SceneCover");
  }

  void ButtonLanguageEn_OnTap()
  {
    Debug.Log("ButtonLanguageEn_OnTap");

    Globals.instance.language = Globals.Language.en;
    SceneManager.instance.ChangeScene("SceneCover");
  }

  public virtual void Boci_OnPress(object sender, System.EventArgs e)
  {
    // The gesture component sits on the boci object itself, so its gameObject is the touched boci.
    GameObject boci = (sender as PressGesture).gameObject;

    Animator animator;
    // head and body are optional children; each one found gets active = true and idle = false.
    if (boci.transform.Find("head"))
    {
      animator = boci.transform.Find("head").GetComponent<Animator>();
      animator.SetBool("active", true);
      animator.SetBool("idle", false);
    }

    if (boci.transform.Find("body"))
    {
      animator = boci.transform.Find("body").GetComponent<Animator>();
      animator.SetBool("active", true);
      animator.SetBool("idle", false);
    }

    // Play the audio source
    AudioSource source = bociAudios[boci] as AudioSource;
    // A new sound starts only if none exists or the last one has finished; otherwise the press
    // only animates.
    if (source == null || source.isPlaying == false)
    {
      source = SoundManager.PlaySFX(SoundManager.LoadFromGroup("funny"));
      bociAudios[boci] = source;
    }          
  }

  public virtual void Boci_OnRelease(object sender, System.EventArgs e)
  {
    // Sets the same animators back to idle. The sound is not stopped, so it plays on after
    // release.
    GameObject boci = (sender as ReleaseGesture).gameObject;

    Animator animator;
    if (boci.transform.Find("head"))
    {
      animator = boci.transform.Find("head").GetComponent<Animator>();
      animator.SetBool("active", false);
      animator.SetBool("idle", true);
    }

    if (boci.transform.Find("body"))
    {
      animator = boci.transform.Find("body").GetComponent<Animator>();
      animator.SetBool("active", false);
      animator.SetBool("idle", true);
    }
  }
}
