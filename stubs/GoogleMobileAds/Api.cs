// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): no ad service is reached. A requested ad is
// loaded whenever the stand-in has fill, a shown ad is printed, and the stand-in's user closes a
// shown interstitial at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
  public enum AdPosition { Top, Bottom }

  public class AdSize
  {
    public static readonly AdSize Banner = new AdSize();
  }

  public class AdRequest
  {
    public class Builder
    {
      public AdRequest Build() { return new AdRequest(); }
    }
  }

  public class BannerView
  {
    public BannerView(string adUnitId, AdSize size, AdPosition position) { }
    public void LoadAd(AdRequest request) { Engine.Print("[admob] banner loaded"); }
    public void Show() { Engine.Print("[admob] banner shown"); }
    public void Hide() { Engine.Print("[admob] banner hidden"); }
  }

  public class InterstitialAd
  {
    /// <summary>Whether the service has an ad to serve; a test may take it away.</summary>
    public static bool fill = true;
    bool requested;

    public event EventHandler<EventArgs> AdClosing;

    public InterstitialAd(string adUnitId) { }
    public void LoadAd(AdRequest request) { requested = true; }
    public bool IsLoaded() { return requested && fill; }
    public void Destroy() { requested = false; }

    public void Show()
    {
      Engine.Print("[admob] interstitial shown");
      requested = false;
      if (AdClosing != null) AdClosing(this, EventArgs.Empty);
    }
  }
}
