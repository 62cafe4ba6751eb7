/*
 * Pages through three parent-note images with next and prev buttons. The image name combines the
 * page number and the language string.
 */
using UnityEngine;

public class PopupParentNotes : MonoBehaviour {
	public Button next;
	public Button prev;	
	public GameObject content;
	
	private int counter = 1;
	
	private void OnEnable(){		
		next.OnTapEvent += Next_OnTap;
		// Delegates run in the order they were added, so the counter changes before UpdateContent
		// redraws.
		next.OnTapEvent += UpdateContent;
		
		prev.OnTapEvent += Prev_OnTap;		
		prev.OnTapEvent += UpdateContent;
	}
	
	private void OnDisable(){		
		next.OnTapEvent -= Next_OnTap;
		next.OnTapEvent -= UpdateContent;
		
		prev.OnTapEvent -= Prev_OnTap;		
		prev.OnTapEvent -= UpdateContent;
	}

	// Use this for initialization
	void Start () {		
		UpdateContent();
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	private void Next_OnTap(){		
		counter++;
	}
	
	private void Prev_OnTap(){
		counter--;
	}
	
	private void UpdateContent(){
		Debug.Log(counter);
		
		// Keeps counter between 1 and 3: prev is active only above page 1, and next only below
		// page 3.
		prev.active = (counter > 1);
		next.active = (counter < 3);
		
		// Example: counter 2 with language en loads "Parent Notes/text-02-en".
		Sprite image = Resources.Load("Parent Notes/text-0" + counter + "-" + Globals.instance.GetLangString(), typeof(Sprite)) as Sprite;
		
		content.GetComponent<SpriteRenderer>().sprite = image;
	}
}
