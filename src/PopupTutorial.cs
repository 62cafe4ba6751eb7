/*
 * Tutorial content for the shared Popup. Awake turns off the text child for the language not in
 * use. The popup's Show and Hide messages start and stop the voice guide. Show also resets the
 * huruf and hand objects to their copy positions after a short delay, then plays the hand's
 * "MoveToHuruf" tween.
 */
using UnityEngine;
using System.Collections;

public class PopupTutorial : MonoBehaviour {
	public GameObject huruf;
	public GameObject hand;
    public Transform hurufCopy;
	public Transform handCopy;
	
	private AudioSource audioSourceGuide;

    private void Awake() {
        // Only the text child for the current language stays active: "text-id" is turned off for
        // en, and "text-en" for id.
        if(Globals.instance.language == Globals.Language.en)
            transform.Find("text-id").gameObject.SetActive(false);
        else if(Globals.instance.language == Globals.Language.id)
            transform.Find("text-en").gameObject.SetActive(false);
    }

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Show(){
		Debug.Log("PopupTutorial Show");
		
		// The enum is concatenated as its name, so this plays "vo-guide-id" or "vo-guide-en". The
		// returned source is kept so Hide can stop it.
		audioSourceGuide = SoundManager.PlaySFX("vo-guide-" + Globals.instance.language, false, 0, float.MaxValue, float.MaxValue ,default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);

        StartCoroutine(DoReset(0.1f));
	}
	
	public void Hide(){
		Debug.Log("PopupTutorial Hide");
		
		// Checks the source first, because Hide can arrive without a prior Show, when
		// audioSourceGuide is still unset.
		if(audioSourceGuide){
			audioSourceGuide.Stop();
		}
	}

	private void MoveToTarget(){
        // Plays two named tweens on huruf, one scaling it up and one moving it to the target.
        iTweenEvent.GetEvent(huruf, "ScaleUp").Play();
		iTweenEvent.GetEvent(huruf, "MoveToTarget").Play();
	}

    private void Reset() {
        // Uses a 1 second delay, compared with the 0.1 seconds used by Show.
        StartCoroutine(DoReset(1.0f));
    }
	
	private IEnumerator DoReset(float delay){
		yield return new WaitForSeconds(delay);
		
		// Puts both objects back at their reference positions and at scale 0.9 before the hand
		// animation starts again.
		huruf.transform.position = hurufCopy.transform.position;
		huruf.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		
		hand.transform.position = handCopy.position;
        hand.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        
        iTweenEvent.GetEvent(hand, "MoveToHuruf").Play();
	}
}
