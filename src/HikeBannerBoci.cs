/*
 * A banner that shows HikeManager ads for its adspot_id. Start hides the content, requests the ads
 * and starts RollAds. Once ads are ready and there is at least one, RollAds shows the content and
 * refreshes the title and icon every 30 seconds, reporting each display through showAds. Taps
 * report clicks. Show and Hide move the banner between its saved position and off screen.
 */
using UnityEngine;
using System.Collections;

public class HikeBannerBoci : MonoBehaviour 
{
	public SpriteRenderer icon;
	public TextMesh text;
	public GameObject content;

	[HideInInspector]
	public Vector3 initialPosition;
	[HideInInspector]
	public bool isShown = true;

	public string adspot_id = string.Empty; 

	private void Awake()
	{
		// Saved in Awake so that Show can restore the position from the scene.
		initialPosition = transform.localPosition;
	}

	private void Start () 
	{
		content.SetActive (false);
		HikeManager.instance.GetAds (adspot_id);
		StartCoroutine(RollAds());
	}

	private void OnEnable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped += HandleTapped;
	}

	private void OnDisable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= HandleTapped;
	}

	private void HandleTapped (object sender, System.EventArgs e)
	{
		if(HikeManager.instance.adsReady && HikeManager.instance.TotalAdsCount > 0)
			HikeManager.instance.clickAds ();
	}

	private void Update () 
	{
	}

	/// <summary>
	/// Polls for readiness once per fixed update. When ads exist, the inner loop never exits, so
	/// the ad count is not checked again.
	/// </summary>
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
					// Wraps the title at 35 characters per line. The line and width outputs are
					// not used.
					string wrappedText = StringUtil.WrapText("[ADS] " + HikeManager.instance.getAdsTitle(), 35, out maxNumChars, out numLines);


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
		transform.localPosition = initialPosition;
		isShown = true;
	}

	public void Hide()
	{
		transform.localPosition = new Vector2(-100,-100);
		isShown = false;
	}
}
