/*
 * Runs the letter-matching game. Start shows a prescreen popup with a guide voice. After InitGame
 * sets isReady, the first click hides the popup and CreateGame builds a round. A round places four
 * distinct random letters in the board boxes as Alphabet objects, plus the same letters in another
 * order as Puzzle pieces that drop in with particles. When a puzzle drop finishes,
 * CreateGame_OnComplete unpauses the game. Update then checks every frame whether all alphabets
 * are disabled. A finished round either starts the next one after 2 s or, after the fourth round,
 * shows the congrats popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneGame : MonoBehaviour {

	/// <summary>
	/// Set in Awake; a later Awake on another SceneGame replaces it.
	/// </summary>
	public static SceneGame instance;

	/// <summary>
	/// CreateGame shuffles a copy of this 26-letter pool, so the static order never changes.
	/// </summary>
	public static string[] CHARS = {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};

	/// <summary>
	/// Active from the start of CreateGame until CreateGame_OnComplete, which covers the round's
	/// build and intro tweens.
	/// </summary>
	public GameObject halter;

	public bool isPaused;
	public Alphabet alphabetPrefab;
	public Puzzle puzzlePrefab;
	public ParticleSystem particlePrefab;	
	public Transform[] boardBoxes;
	public Button buttonHome;
	public Button buttonTutorial;
	public Popup popup;
	public GameObject popupPrescreen;
	public GameObject popupCongrats;
	public GameObject popupTutorial;
	/// <summary>
	/// Counts rounds finished since the last congrats popup; it goes back to 0 after the fourth.
	/// </summary>
	private int numPlayed;

	private List<Alphabet> alphabets = new List<Alphabet>();
	public List<Puzzle> puzzles = new List<Puzzle>();

	private AudioSource audioSourceGuide;

	/// <summary>
	/// Stays false until InitGame, so Update does nothing before then.
	/// </summary>
	private bool isReady;
	private bool isPrescreen;

  public HikeBannerBoci hikeBanner;
  public HikePopupBoci hikePopup;

	public Scene scene;

	void Awake()
	{
		instance = this;

    // Hides the prescreen tap text for the language that is not selected.
    if (Globals.instance.language == Globals.Language.en)
    {
      popupPrescreen.transform.Find("tap-text-id").gameObject.SetActive(false);
    }
    else if (Globals.instance.language == Globals.Language.id)
    {
      popupPrescreen.transform.Find("tap-text-en").gameObject.SetActive(false);
    }

    popup.Hide();
    hikeBanner.Show();
	}

	void OnEnable()
	{
		Debug.Log("SceneGame enabled");

		ScreenResolutionManager.instance.OnResizeEvent += ScreenResolutionManager_OnResize;     
    hikePopup.buttonClose.OnTapEvent += HikePopup_OnTap;	
		buttonHome.OnTapEvent += ButtonHome_OnTap;
		buttonTutorial.OnTapEvent += ButtonTutorial_OnTap;
	}

	void OnDisable() 
	{
		buttonHome.OnTapEvent -= ButtonHome_OnTap;
		buttonTutorial.OnTapEvent -= ButtonTutorial_OnTap;		

		// Stops any tweens still running on the letters and pieces, whose oncomplete calls target
		// this object.
		foreach (Alphabet a in alphabets)
		{
			iTween.Stop(a.gameObject);
		}

		foreach (Puzzle p in puzzles)
		{
			iTween.Stop(p.gameObject);
		}

    hikePopup.buttonClose.OnTapEvent -= HikePopup_OnTap;	

		Debug.Log("SceneGame disabled");

    ScreenResolutionManager.instance.OnResizeEvent -= ScreenResolutionManager_OnResize;
	}

	// Use this for initialization
	void Start()
	{		
		// Must stay true until a round exists. With an empty alphabets list, Update's check finds
		// no enabled alphabet and would count a win.
		isPaused = true;
		numPlayed = 0;
		ScreenResolutionManager_OnResize();
				
		GameObject board = GameObject.Find("board");
		// The board rises from y -2.8 to its scene position over 0.8 s.
		iTween.MoveFrom(board, new Vector3(board.transform.position.x, -2.8f, board.transform.position.z), 0.8f);

		audioSourceGuide = SoundManager.PlaySFX("vo-guide-" + Globals.instance.language.ToString());

		isPrescreen = true;
		popup.SetContent(popupPrescreen);
		popup.Show();	

		AndroidPlugin.GALogScreen ("scene-game");
	}

	// Update is called once per frame
	void Update()
	{
		if (isReady == false) { return; }

		if (isPrescreen == true)
		{
			// Any primary mouse or touch press ends the prescreen.
			if (Input.GetMouseButtonDown(0))
			{
				popup.Hide();					
				CreateGame();
				isPrescreen = false;
			}
		}

		if (isPaused == false)
		{
			// Stays true only if every alphabet is disabled.
			bool isCorrect = true;
			for (int i = 0; i < alphabets.Count; i++)
			{
				if (alphabets[i].isDisabled == false)
				{
					isCorrect = false;
					break;
				}
			}

			if (isCorrect == true)
			{
				// Pausing first keeps later frames from counting the same finished round again
				// while the coroutines wait.
				isPaused = true;
				numPlayed++;

				if (numPlayed >= 4)
				{
					if (popup.isShown == false)
					{
						SoundManager.StopSFX();
						SoundManager.PlaySFX(SoundManager.LoadFromGroup("win-" + Globals.instance.language.ToString()));
						StartCoroutine(PlaySFXWin(1));

						popup.SetContent(popupCongrats);
						popup.Show();	
					}
					
					// isPaused stays true here, so this branch starts no new round.
					numPlayed = 0;					
				}
				else
				{
					// The "right" voice plays at 0.5 s and the next round builds at 2 s.
					StartCoroutine(PlayAudioSourceResult());
					StartCoroutine(StartNewGame(2));	
				}			
			}
		}

    Debug.LogWarning(hikeBanner.isShown + " " + hikePopup.isShown);

    // While the hike popup is shown, the banner content is parked at local (-100, -100); otherwise
    // it sits at (0, 0).
    if (hikeBanner.isShown)
    {
      if (hikePopup.isShown)
      {
        hikeBanner.content.transform.localPosition = new Vector2(-100, -100);
      }
      else
      {
        hikeBanner.content.transform.localPosition = new Vector2(0, 0);
      }
    }
	}

	/// <summary>
	/// Destroys every puzzle with its particle and every alphabet, then replaces both lists at
	/// once.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < puzzles.Count; i++)
		{						
			Destroy(puzzles[i].gameObject);
			Destroy(puzzles[i].particle.gameObject);
		}
		puzzles = new List<Puzzle>();

		for (int i = 0; i < alphabets.Count; i++)
		{
			Destroy(alphabets[i].gameObject);
		}
		alphabets = new List<Alphabet>();
	}

	public void InitGame()
	{
		SceneManager.instance.EnableEvents();
		isReady = true;
	}

  void HikePopup_OnTap()
  {
    CreateGame();
  }

  public void ShowAdsBeforeGame()
  {
    // When ads are ready, the popup is shown instead; its close button calls HikePopup_OnTap,
    // which builds the round.
    if (HikeManager.instance.adsReady)
    {
      hikePopup.Show();
    }
    else
    {
      CreateGame();
    }
  }

	public void CreateGame()
	{
		halter.SetActive(true);
		Reset();

		int i;		
		string[] CHARS_CLONE = new string[CHARS.Length];
		for (i = 0; i < CHARS.Length; i++)
		{
			CHARS_CLONE[i] = CHARS[i];
		}

		string[] texts1 = new string[4];
		string[] texts2 = new string[4];

		bool isBadWord = false;

		// Repeats until neither word is flagged. text1 holds the four letters in board order and
		// text2 the same letters reordered; "JQXZ" might pair with "XZJQ".
		do
		{
			Reshuffle(CHARS_CLONE);

			string text1 = string.Empty;
			string text2 = string.Empty;
			for (i = 0; i < 4; i++)
			{
				texts1[i] = CHARS_CLONE[i];
				texts2[i] = CHARS_CLONE[i];
			}
			Reshuffle(texts2);
			for (i = 0; i < 4; i++)
			{	
				text1 += texts1[i];
				text2 += texts2[i];
			}

			Debug.Log(text2 + " " + text1);

			isBadWord = BadWords.IsWordBad(text1) || BadWords.IsWordBad(text2);

		} while (isBadWord);	

		// Slots 0 and 2 get y in [0.05, 0.35] and slots 1 and 3 get y in [0.35, 0.65], giving a
		// zigzag.
		float[] yPoses = new float[4];
		yPoses[0] = 0.3f + Random.Range(0, 0.3f) - 0.25f;
		yPoses[1] = 0.9f - Random.Range(0, 0.3f) - 0.25f;
		yPoses[2] = 0.3f + Random.Range(0, 0.3f) - 0.25f;
		yPoses[3] = 0.9f - Random.Range(0, 0.3f) - 0.25f;

		// boardBoxes must hold at most four entries, because texts1, texts2 and yPoses have four
		// each.
		for (i = 0; i < boardBoxes.Length; i++)
		{
			Alphabet alphabet = Instantiate(alphabetPrefab, boardBoxes[i].position, new Quaternion()) as Alphabet;
			alphabet.transform.parent = GameObject.Find("alphabetContainer").transform;			
			alphabets.Add(alphabet);			
			alphabet.ChangeAlphabet(texts1[i]);		
			// Zero x and y scale hides the letter until CreateGame_OnComplete scales it to 0.8.
			alphabet.transform.localScale = new Vector3(0, 0, 1);			

			// Columns at x = -2.8075, -0.935, 0.9375 and 2.81 for i = 0 to 3, starting at y 3.
			Puzzle puzzle = Instantiate(puzzlePrefab, new Vector3((-280.75f + i * 187.25f) / 100, 3, -2), new Quaternion()) as Puzzle;
			puzzle.transform.parent = GameObject.Find("alphabetContainer").transform;							
			puzzles.Add(puzzle);
			puzzle.ChangeAlphabet(texts2[i]);		

			// Staggered delays of 0.1, 0.3, 0.5 and 0.7 s.
			iTween.FadeTo(puzzle.gameObject, iTween.Hash("alpha", 1f, "time", 0.1f, "delay", i * 0.2f + 0.1f));			
			iTween.MoveTo(puzzle.gameObject, iTween.Hash("y", yPoses[i], "time", 1.5f, "delay", i * 0.2f + 0.1f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "CreateGame_OnComplete", "oncompletetarget", gameObject));

			ParticleSystem particle = Instantiate(particlePrefab, new Vector3((-280.75f + i * 187.25f) / 100, yPoses[i], -2.5f), Quaternion.identity) as ParticleSystem;
			particle.transform.parent = GameObject.Find("particleContainer").transform;			
			particle.renderer.sortingLayerName = "foreground";
			// Linking the particle lets Reset destroy it together with its puzzle.
			puzzle.particle = particle;
		}
	}

	/// <summary>
	/// iTween calls this when any puzzle's drop tween completes.
	/// </summary>
	void CreateGame_OnComplete()
	{		
		for (int i = 0; i < alphabets.Count; i++)
		{
			Alphabet alphabet = alphabets[i];
			// Each letter pops to 0.8 scale, each one 0.1 s after the previous.
			iTween.ScaleTo(alphabet.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.4f, "delay", i * 0.1f, "easetype", iTween.EaseType.easeOutBack));
		}
		halter.SetActive(false);

		isPaused = false;
	}

	/// <summary>
	/// Random.Range(int, int) excludes the max, so r runs from t to Length-1; this shuffles the
	/// array in place, Fisher–Yates style.
	/// </summary>
	void Reshuffle (string[] texts)
	{
		for (var t = 0; t < texts.Length; t++)
		{
			var tmp = texts[t];
			var r = Random.Range(t, texts.Length);
			texts[t] = texts[r];
			texts[r] = tmp;
		}
	}

  void ButtonHome_OnTap()
  {
    SceneManager.instance.ChangeScene("SceneCover");
  }

	void ButtonTutorial_OnTap()
	{		
		popup.SetContentAndShow(popupTutorial);
	}

  void ScreenResolutionManager_OnResize()
  {
    Debug.Log(ScreenResolutionManager.stageWidth);
    Debug.Log(-(ScreenResolutionManager.stageWidth / 2 - 0.6f - 0.2f));
    Debug.Log(ScreenResolutionManager.stageWidth / 2 - 0.6f - 0.2f);

    // Insets of 0.6 horizontally and 0.8 vertically; on an 8 × 4.8 stage the buttons land at
    // (-3.4, 1.6) and (3.4, 1.6).
    buttonHome.transform.localPosition = new Vector3(-(ScreenResolutionManager.stageWidth / 2 - 0.6f), ScreenResolutionManager.stageHeight / 2 - 0.6f - 0.2f, buttonHome.transform.position.z);
    buttonTutorial.transform.localPosition = new Vector3(ScreenResolutionManager.stageWidth / 2 - 0.6f, ScreenResolutionManager.stageHeight / 2 - 0.6f - 0.2f, buttonTutorial.transform.position.z);
  }

	IEnumerator PlaySFXWin(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Plays on top of the group win voice, delay seconds later.
		SoundManager.PlaySFX("sfx-menang");
	}

	IEnumerator StartNewGame(float delay)
	{
		yield return new WaitForSeconds(delay);

		CreateGame();
	}

	IEnumerator PlayAudioSourceResult()
	{
		yield return new WaitForSeconds(0.5f);

		SoundManager.PlaySFX(SoundManager.LoadFromGroup("right-" + Globals.instance.language.ToString()));
	}
}
