/*
 * Keeps one ad component alive across scene loads. Start initializes the Heyzap SDK, and each
 * ShowVideo call chooses a rewarded or an interstitial ad from a running call count.
 */
using UnityEngine;
using Heyzap;
using FyberPlugin;

public class AdsHandler : MonoBehaviour
{
  private static AdsHandler _instance;
  public static AdsHandler instance
  {
    get
    {
      // Found lazily, so callers get the component even before its own Awake has run.
      if (_instance == null)
      {
        _instance = GameObject.FindObjectOfType<AdsHandler>();
        if (_instance != null)
          DontDestroyOnLoad(_instance.gameObject);
      }
      return _instance;
    }
  }

  int videosShowed = 0;

  void Awake()
  {
    if (_instance == null)
    {
      _instance = this;
      DontDestroyOnLoad(this);
    }
    else
    {
      if (this != _instance)
        Destroy(this.gameObject);
    }
  }
  void Start()
  {
    Debug.Log("=====================HEYZAP START=========================================");
    HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
  }

  public void ShowVideo()
  {

    // Calls 0, 3, 6 and so on try a rewarded ad; calls 1, 2, 4 and 5 show an interstitial.
    if (videosShowed % 3 == 0)
    {
      HZIncentivizedAd.Fetch();
      if (HZIncentivizedAd.IsAvailable())
      {
        HZIncentivizedAd.Show();
      }
    }
    else
    {
      HZInterstitialAd.Show();
    }

    // The count goes up even when no rewarded ad was available.
    videosShowed++;
  }
}
