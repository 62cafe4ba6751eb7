/*
 * Title screen wiring: each of four buttons puts a different content object into one shared Popup
 * and shows it. Because the popup is shared, a tap replaces whatever content was set before.
 * Handlers exist only while this component is enabled.
 */
using UnityEngine;

public class CoverButtonsBehavior : MonoBehaviour {
	public Button buttonHelp;
	public Button buttonInfo;
	public Button buttonCredits;
	public Button buttonMoreApps;
	public GameObject popupCredits;
    public GameObject popupTutorial;
    public GameObject popupListApps;
    public GameObject popupParentNotes;
    public Popup popup;
	
	private void OnEnable(){
		// Each button gets exactly one handler, and OnDisable removes the same four.
		buttonCredits.OnTapEvent += ButtonCredits_OnTap;
		buttonHelp.OnTapEvent += ButtonHelp_OnTap;
		buttonMoreApps.OnTapEvent += ButtonMoreApps_OnTap;
		buttonInfo.OnTapEvent += ButtonInfo_OnTap;
	}
	
	private void OnDisable(){
		buttonCredits.OnTapEvent -= ButtonCredits_OnTap;
		buttonHelp.OnTapEvent -= ButtonHelp_OnTap;
		buttonMoreApps.OnTapEvent -= ButtonMoreApps_OnTap;
		buttonInfo.OnTapEvent -= ButtonInfo_OnTap;
	}
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	private void ButtonCredits_OnTap(){
		// SetContentAndShow both swaps the content and shows it, so no separate Show call is
		// needed.
		popup.SetContentAndShow(popupCredits);
	}
	
	private void ButtonHelp_OnTap(){
		popup.SetContentAndShow(popupTutorial);
	}
	
	private void ButtonMoreApps_OnTap(){
		popup.SetContentAndShow(popupListApps);
	}
	
	private void ButtonInfo_OnTap(){
		popup.SetContentAndShow(popupParentNotes);
	}
}
