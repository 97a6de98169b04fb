// Stand-in for the Heyzap ads SDK (no ad network here): a fetched rewarded video is available, and
// each Show prints one line naming the ad it shows.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) => Console.WriteLine("ads started");
    }

    public static class HZIncentivizedAd
    {
        static bool fetched;
        public static void Fetch() => fetched = true;
        public static bool IsAvailable() => fetched;
        public static void Show()
        {
            fetched = false;
            Console.WriteLine("ad shown: rewarded video");
        }
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Console.WriteLine("ad shown: interstitial");
    }
}
