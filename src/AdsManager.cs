/*
 * Wraps the Google Mobile Ads banner and interstitial for the game. Start creates a top banner
 * that stays hidden until ShowBanner is called, and loads a first interstitial. ShowInterstitial
 * shows that ad only on every INTERSTITIAL_PERIOD-th counted call, and only if it has finished
 * loading. Each time an interstitial closes, the handler swaps in a freshly loaded one, so later
 * calls have an ad ready.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour 
{
	BannerView bannerView;
	public static string BANNER_ID = "ca-app-pub-0000000000000000/0000000000";

	InterstitialAd interstitialAd;
	public static string INTERSTITIAL_ID = "ca-app-pub-0000000000000000/0000000000";

	private static AdsManager _instance;
	/// <summary>
	/// Needs an AdsManager in the scene before the first access, because the lookup result is
	/// dereferenced straight away. The found object then survives scene loads.
	/// </summary>
	public static AdsManager instance
	{
        get
        {
            if (_instance == null)
            {
				_instance = FindObjectOfType<AdsManager>();
				DontDestroyOnLoad(_instance.gameObject);
            }
 
            return _instance;
        }
	}

	// Use this for initialization
	void Start () 
	{
        bannerView = new BannerView(BANNER_ID, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
		// The banner loads while hidden, so ShowBanner only has to reveal it.
		bannerView.Hide();

        interstitialAd = new InterstitialAd(INTERSTITIAL_ID);
        interstitialAd.AdClosing += InterstitialAdClosing;
        request = new AdRequest.Builder().Build();
        interstitialAd.LoadAd(request);
	}

    public void ShowBanner()
	{
        bannerView.Show();
	}

	public void HideBanner()
	{
        bannerView.Hide();
	}

    private int interstitialCounter = 0;
    public static int INTERSTITIAL_PERIOD = 2;

    /// <summary>
    /// With period 2, the first counted call raises the counter to 1 and shows nothing. The second
    /// raises it to 2, shows the ad and resets the counter to 0. The reset happens even if no ad is
    /// loaded, so that turn is lost.
    /// </summary>
    public void ShowInterstitial(bool respectCounter = true)
	{
        bool displayInterstitial = false;

        if (respectCounter)
        {
            ++interstitialCounter;
            if (interstitialCounter >= INTERSTITIAL_PERIOD)
            {
                displayInterstitial = true;
                interstitialCounter = 0;
            }
        }
        else
        {
            displayInterstitial = true;
        }
        
        if (displayInterstitial && interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
	}
    
    /// <summary>
    /// Subscribing the handler to the new ad keeps the reload cycle going for every later close.
    /// </summary>
    public void InterstitialAdClosing(object sender, System.EventArgs args)
    {
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
            interstitialAd = new InterstitialAd(INTERSTITIAL_ID);
            interstitialAd.AdClosing += InterstitialAdClosing;

            AdRequest request = new AdRequest.Builder().Build();
            interstitialAd.LoadAd(request);
        }
    }
}
