/*
 * Keeps one persistent Globals object holding the chosen language. Other code reads that setting
 * through the static instance, for example via GetLangString when building resource names.
 */
using UnityEngine;

public class Globals : MonoBehaviour {
	public enum Language {
		id,
		en
	};	

	private static Globals _instance;
    public Language language = Language.id;
 
    /// <summary>
    /// If the getter runs before any Awake, it looks the object up in the scene and then marks it
    /// persistent.
    /// </summary>
    public static Globals instance {
        get {
            if(_instance == null) {
                _instance = GameObject.FindObjectOfType(typeof(Globals)) as Globals;
                DontDestroyOnLoad(_instance.gameObject);
            }
 
            return _instance;
        }
    }
	
	void Awake(){
		// The first instance to wake is kept. Any later copy, such as one from a reloaded scene,
		// destroys its whole GameObject.
		if(_instance == null){		
            _instance = this;
            DontDestroyOnLoad(this);          
        } else {
            if(this != _instance)
                Destroy(this.gameObject);
        }
	}
	
	public string GetLangString(){
		string lang;
		
		// Returns "id" or "en"; any other enum value falls back to "en".
		switch(language){
			case Language.id:
				lang = "id";
				break;				
			case Language.en:
				lang = "en";
				break;
			default:
				lang = "en";
				break;
		}
		
		return lang;
	}	
}
