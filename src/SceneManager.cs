using UnityEngine;

/// <summary>
/// Persists across loads. StopEvents turns its BoxCollider2D on and EnableEvents turns it off.
/// </summary>
public class SceneManager : MonoBehaviour
{
  private static SceneManager _instance;

  public Scene current;

  /// <summary>
  /// Assumes a SceneManager exists in the loaded scene the first time this is read.
  /// </summary>
  public static SceneManager instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = FindObjectOfType<SceneManager>();
        DontDestroyOnLoad(_instance.gameObject);
      }

      return _instance;
    }
  }

  void Awake()
  {    
    // Copies arriving with later scene loads are destroyed so one instance remains.
    if (SceneManager._instance == null)
    {
      SceneManager._instance = this;
      DontDestroyOnLoad(this);
    }
    else if (this != SceneManager._instance)
    {
      Destroy(gameObject);
    }
  }

  // Use this for initialization
  void Start()
  {
    EnableEvents();
  }

  // Update is called once per frame
  void Update()
  {
  }

  /// <summary>
  /// Plays every "exitBegin" tween on the current scene object, then enables the collider until
  /// EnableEvents is called, then loads the named level.
  /// </summary>
  public void ChangeScene(string name)
  { 
    iTweenEvent[] iTweenEvents = current.GetComponents<iTweenEvent>();
    foreach (iTweenEvent i in iTweenEvents)
    {
      if (i.tweenName == "exitBegin")
      {        
        i.Play();
      }
    }

    StopEvents();

    Application.LoadLevel(name);
  }

  public void StopEvents()
  {
    gameObject.GetComponent<BoxCollider2D>().enabled = true;
  }

  public void EnableEvents()
  {
    gameObject.GetComponent<BoxCollider2D>().enabled = false;
  }
}
