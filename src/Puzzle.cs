/*
 * Puzzle piece that starts fully transparent and shows a letter image on its caption.
 * ChangeAlphabet loads that image from Resources and stores the letter in the alphabet field.
 */
using UnityEngine;

public class Puzzle : MonoBehaviour {
	public GameObject caption;
	public ParticleSystem particle;
	
	[HideInInspector]
	public string alphabet;
	
	// Use this for initialization
	void Start () {		
		// A fade with time 0 makes the piece invisible at once.
		iTween.FadeTo(gameObject, iTween.Hash(
			"alpha", 0f,
			"time", 0f
		));
	}
		
	public void ChangeAlphabet(string alphabet){ 
		this.alphabet = alphabet;
		
		SpriteRenderer spriteRenderer = caption.GetComponent("SpriteRenderer") as SpriteRenderer;
		
		// Example: alphabet "A" loads "Alphabets/puzzle-A".
		Texture2D t = Resources.Load("Alphabets/puzzle-" + alphabet, typeof(Texture2D)) as Texture2D;
		
		// Takes a 173 by 171 pixel area from the texture's bottom-left corner, pivots it at its
		// centre, and maps 100 pixels to one unit.
		Sprite sprite = Sprite.Create(t, new Rect(0, 0, 173, 171), new Vector2(0.5f, 0.5f), 100);
		
		spriteRenderer.sprite = sprite;		
	}
	
	// Update is called once per frame
	void Update () {	
	}	
}
