/*
 * Shows and hides one swappable content object inside this popup. Show scales the content in from
 * zero over 0.4 seconds. Show and Hide both forward a "Show" or "Hide" message to the content, so
 * scripts on it, such as the tutorial, can start or stop their own work.
 */
using UnityEngine;

public class Popup : MonoBehaviour {
	public GameObject content;
	public bool isShown = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void Hide(){
        if(content != null){
			// Sends the message while the content is still active, so its receivers run before it
			// is switched off.
			content.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
            content.active = false;
		}
		
		isShown = false;
		gameObject.active = false;
	}	

	public void Show(){		
		isShown = true;		
		gameObject.active = true;	
		
		// Uses content with no null check, so SetContent must have been called before Show.
		content.active = true;
		content.transform.localScale = new Vector3(0, 0, 0);		
		iTween.ScaleTo(content.gameObject, iTween.Hash(
			"scale", new Vector3(1f, 1f, 1f),
			"time", 0.4f
		));
		
		Debug.Log("Popup Show");
		content.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetContent(GameObject o){		
		content = o;		
	}
	
	public void SetContentAndShow(GameObject o){
		SetContent(o);
		Show();
	}
}
