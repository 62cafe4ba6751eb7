using UnityEngine;

public class SceneSplashscreen : MonoBehaviour 
{
  private float timeCounter;

  // Use this for initialization
  void Start() 
  {  
		AndroidPlugin.GAStartSession("UA-00000000-0");
  }

  // Update is called once per frame
  void Update()
  {
    timeCounter += Time.deltaTime;

    // Destroying this component first keeps the scene change from being requested on later frames.
    if (timeCounter > 3)    
    {
      Destroy(this);
			SceneManager.instance.ChangeScene("SceneCover");    	   
    }
  }
}
