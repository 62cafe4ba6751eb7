/*
 * Root object of a screen. On Awake it persists across loads, registers itself as the manager's
 * current scene and plays its "enterBegin" tween. Each frame it checks Escape and opens a native
 * exit dialog in the current language. Tween callbacks remove the scene after exit and re-enable
 * manager events after entry.
 */
using UnityEngine;

public class Scene : MonoBehaviour {	
	void Awake(){
		// Stays alive across scene loads, so OnExitComplete has to destroy it.
		DontDestroyOnLoad(gameObject);
		SceneManager.instance.current = this;
		
		iTweenEvent[] iTweenEvents = GetComponents<iTweenEvent>();
		
		foreach(iTweenEvent iTweenEvent in iTweenEvents){
			Debug.Log(iTweenEvent.tweenName);
			
			// Only the tween named "enterBegin" is played here; other iTweenEvent components are
			// only logged.
			if(iTweenEvent.tweenName == "enterBegin"){
				iTweenEvent.Play();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
		string title, message;
			
		if(Globals.instance.language == Globals.Language.id){
			title = "Keluar dari Aplikasi";
			message = "Anda yakin untuk keluar dari aplikasi?"; 
		} else {
			title = "Exit Application";
			message = "Are you sure to exit application?"; 
		};
	
		if(Input.GetKeyDown(KeyCode.Escape)) {	
			// The dialog replies by calling DialogHandler on the object with this GameObject's
			// name, so that name must stay unique in the scene.
			AndroidPlugin.showDialog(title, message, "No", "Yes", null, gameObject.name, "DialogHandler");
		}
		
	}
	
	private void DialogHandler(string message) {
		if (message == "neutral") 
		{ 
			
		} 
		else if (message == "positive") 
		{
			
			// Only the "positive" reply quits; "neutral" and "negative" do nothing.
			Application.Quit();
		} 
		else if (message == "negative") 
		{
			
		}
	}
	
	private void OnExitComplete(){
		Destroy(gameObject);
	}	

	private void OnEnterComplete(){		
		// Events are turned back on only after the enter tween has finished.
		SceneManager.instance.EnableEvents();
	}
}
