using UnityEngine;

/// <summary>
/// Buttons for the end-of-round popup: retry hides the popup and hands control to the game scene,
/// and home switches to the title scene. Start draws the particles on the retry button's sorting
/// layer at order 2.
/// </summary>
public class PopupCongratulations : MonoBehaviour {
	public Button buttonRetry;
	public Button buttonHome;	
    public Popup popup;
    public ParticleSystem particle;

    private void OnEnable() {
        buttonRetry.OnTapEvent += ButtonRetry_OnTap;
        buttonHome.OnTapEvent += ButtonHome_OnTap;
    }

    private void OnDisable() {
        buttonRetry.OnTapEvent -= ButtonRetry_OnTap;
        buttonHome.OnTapEvent -= ButtonHome_OnTap;
    }
	
	void Start () {
		// Uses the button's layer so the particles are drawn in the same layer stack as the popup
		// buttons rather than behind them.
		particle.renderer.sortingLayerName = buttonRetry.renderer.sortingLayerName;
        particle.renderer.sortingOrder = 2;
	}
	
	void Update () {
	}
	
	public void ButtonRetry_OnTap(){
		// The popup is hidden before the game flow continues, so it is already gone when
		// ShowAdsBeforeGame runs.
		popup.Hide();

        SceneGame.instance.ShowAdsBeforeGame();		
	}
	
	public void ButtonHome_OnTap(){		
		SceneManager.instance.ChangeScene("SceneCover");
	}
}
