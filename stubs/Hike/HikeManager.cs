// Stand-in for the Hike ad network's HikeManager: no network is reached. It serves the house ads
// that the host puts in its inventory, in turn, and prints each impression.
using System.Collections.Generic;
using UnityEngine;

public class HikeManager : MonoBehaviour
{
  public class Ad
  {
    public string title, url;
    public Sprite icon;
  }

  public List<Ad> inventory = new List<Ad>();
  public bool adsReady;
  int currentAd;
  static HikeManager current;

  public static HikeManager instance
  {
    get
    {
      if (current == null) current = FindObjectOfType<HikeManager>();
      return current;
    }
  }

  public int TotalAdsCount { get { return inventory.Count; } }

  /// <summary>Readies the inventory's ads; with none there is nothing to ready.</summary>
  public void GetAds(string adspot)
  {
    adsReady = inventory.Count > 0;
  }

  public string getAdsTitle() { return inventory[currentAd].title; }
  public Sprite getAdsSprite() { return inventory[currentAd].icon; }

  public void showAds()
  {
    Engine.Print("[hike] impression: " + inventory[currentAd].title);
    currentAd = (currentAd + 1) % inventory.Count;
  }

  public void clickAds()
  {
    Application.OpenURL(inventory[currentAd].url);
  }
}
