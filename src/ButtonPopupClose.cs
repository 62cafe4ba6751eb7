/*
 * Scales its own object up to 1.2 with a bounce while the linked button is held, and back to 1 on
 * release; a completed tap also hides the linked popup. The handlers run only through the button's
 * events, which are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;

public class ButtonPopupClose : MonoBehaviour {
	public Button button;
	public Popup popup;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void OnEnable(){		
		// Subscribing here and unsubscribing in OnDisable keeps a disabled object from reacting to
		// the button.
		button.OnTapEvent += OnTap;
		button.OnPressEvent += OnPress;
        button.OnReleaseEvent += OnRelease;
	}
	
	private void OnDisable(){		
		button.OnTapEvent -= OnTap;
		button.OnPressEvent -= OnPress;
        button.OnReleaseEvent -= OnRelease;
	}
	
	public void OnTap() {
		// Scales the object back to normal first, so the next time the popup shows, it does not
		// start in the pressed size.
		OnRelease();
		
		popup.Hide();
	}
	
	public void OnPress() {
		iTween.ScaleTo(gameObject, iTween.Hash(
            "x", 1.2,
			"y", 1.2,
            "time", 0.35,
            "easetype", iTween.EaseType.easeOutBounce
        )); 
	}
	
	public void OnRelease() {
        iTween.ScaleTo(gameObject, iTween.Hash(
            "x", 1,
			"y", 1,
            "time", 0.35,
            "easetype", iTween.EaseType.easeInBounce
        ));
	}
}
