/*
 * A popup that shows HikeManager ads for its adspot_id. It follows the same request and 30-second
 * refresh cycle as the banner, but stays off screen until Show is called. Show centres the popup
 * at the world origin only when ads are ready, and hides it otherwise. Tapping the popup reports
 * an ad click. The close button hides the popup through either its own tap event or its
 * TapGesture.
 */
using UnityEngine;
using System.Collections;

public class HikePopupBoci : MonoBehaviour 
{
	public SpriteRenderer icon;
	public TextMesh text;
	public GameObject content;
	public Button buttonClose;

	[HideInInspector]
	public bool isShown;

	public string adspot_id = string.Empty; 

	void Start () 
	{
		content.SetActive (false);
		HikeManager.instance.GetAds (adspot_id);
		StartCoroutine(RollAds());
		// Hiding at start keeps the popup off screen even after RollAds enables the content.
		Hide ();
	}

	private void OnEnable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped += HandleTapped;
		buttonClose.OnTapEvent += ButtonClose_OnTapEvent;
		// Both close paths are subscribed here and removed again in OnDisable, so a disabled popup
		// does not react to the button.
		buttonClose.GetComponent<TouchScript.Gestures.TapGesture>().Tapped += ButtonClose_Tapped;
	}

	private void OnDisable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= HandleTapped;
		GetComponent<TouchScript.Gestures.ReleaseGesture>().Released -= HandleReleased;
		buttonClose.OnTapEvent -= ButtonClose_OnTapEvent;
		buttonClose.GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= ButtonClose_Tapped;
	}

	private void HandleTapped (object sender, System.EventArgs e)
	{
		if(HikeManager.instance.adsReady && HikeManager.instance.TotalAdsCount > 0)
			HikeManager.instance.clickAds ();
	}

	private void HandleReleased (object sender, System.EventArgs e)
	{

	}

	private void Update () 
	{
	}

	private IEnumerator RollAds()
	{
		while(true)
		{
			while(!HikeManager.instance.adsReady)
			{
				yield return new WaitForFixedUpdate();
			}

			if(HikeManager.instance.TotalAdsCount > 0)
			{
				while (true)
				{
					content.SetActive(true);

					int maxNumChars;
					int numLines;
					// Wraps the title at 27 characters per line to fit the popup.
					string wrappedText = StringUtil.WrapText("[ADS] " + HikeManager.instance.getAdsTitle(), 27, out maxNumChars, out numLines);

					
					text.text = wrappedText;
					icon.sprite = HikeManager.instance.getAdsSprite();
					HikeManager.instance.showAds();
				
					yield return new WaitForSeconds(30f);
				}
			}
			
			yield return new WaitForFixedUpdate();
		}
	}

	public void Show()
	{
		if(HikeManager.instance.adsReady)
		{
			// Moves the popup to the world origin, not to a saved position, so it always appears
			// at the same spot.
			transform.position = new Vector2(0,0);
			isShown = true;
		}
		else
			Hide();
	}

	public void Hide()
	{
		// (-100,-100) moves the popup out of view without deactivating it, so RollAds keeps
		// running.
		transform.position = new Vector2(-100,-100);
		isShown = false;
	}

	private void ButtonClose_Tapped (object sender, System.EventArgs e)
	{
		Hide ();
	}

	private void ButtonClose_OnTapEvent ()
	{
		Hide ();
	}
}
