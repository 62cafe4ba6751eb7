/*
 * Sizes the orthographic camera so the 8 × 4.8 stage always fits. At 5:3 or wider the height stays
 * fixed; narrower screens fix the width instead. The visible size goes into static stageWidth and
 * stageHeight, and OnResizeEvent fires only when that size changes.
 */
using UnityEngine;

public delegate void ResizeEvent();

public class ScreenResolutionManager : MonoBehaviour 
{
  public static float DEFAULT_STAGE_WIDTH = 8f;
  public static float DEFAULT_STAGE_HEIGHT = 4.8f;

  public event ResizeEvent OnResizeEvent;

  public static ScreenResolutionManager _instance;
  public static float stageWidth;
  public static float stageHeight;

  void Start() 
  {
    Screen.autorotateToLandscapeRight = true;
    Screen.autorotateToLandscapeLeft = true;

    Screen.autorotateToPortraitUpsideDown = false;
    Screen.autorotateToPortrait = false;    
    Screen.orientation = ScreenOrientation.AutoRotation;

    ComputeResolution();    
  }

  // Update is called once per frame
  void Update()
  {   
  }

  void ComputeResolution()
  {
    // 16:9 (aspect 1.778 ≥ 1.667) gives size 2.4, a stage of about 8.53 × 4.8; 4:3 gives 8 / 1.333
    // / 2 = 3, a stage of 8 × 6.
    if (Camera.main.aspect >= (DEFAULT_STAGE_WIDTH / DEFAULT_STAGE_HEIGHT))
    {
      Camera.main.orthographicSize = DEFAULT_STAGE_HEIGHT / 2;
    }
    else
    {
      Camera.main.orthographicSize = DEFAULT_STAGE_WIDTH / Camera.main.aspect / 2;
    }    
    
    float newStageWidth = GetScreenBoundHorizontal() * 2;
    float newStageHeight = GetScreenBoundVertical() * 2;
    // The float.Epsilon tolerance means any change at all fires the event.
    if (Mathf.Abs(stageWidth - newStageWidth) > float.Epsilon || Mathf.Abs(stageHeight - newStageHeight) > float.Epsilon)
    {      
      stageWidth = newStageWidth;
      stageHeight = newStageHeight;

      if (OnResizeEvent != null) OnResizeEvent();
    }
  }

  public static float GetScreenBoundHorizontal()
  {
    Camera cam = Camera.main;    

    return cam.aspect * cam.orthographicSize;
  }

  public static float GetScreenBoundVertical()
  {
    Camera cam = Camera.main;
    
    return cam.orthographicSize;
  }

  public static ScreenResolutionManager instance
  {
    get
    {
      if (_instance == null)
      {
        // Found lazily on first access and kept across scene loads.
        _instance = FindObjectOfType<ScreenResolutionManager>();
        DontDestroyOnLoad(_instance.gameObject);
      }
      
      return _instance;
    }
  }  
}
