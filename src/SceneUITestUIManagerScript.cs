/*
 * Offers StartGame, which switches to SceneGame through SceneManager.ChangeScene.
 */
using UnityEngine;

public class SceneUITestUIManagerScript : MonoBehaviour 
{
  public void StartGame()
  {	
    SceneManager.instance.ChangeScene("SceneGame");
  }
}
