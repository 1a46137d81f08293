// Stand-in for the Heyzap SDK, an ad service that is not rebuilt: a fetched ad is available until
// it is shown, and showing prints it.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) => Console.WriteLine("Heyzap started");
    }

    public class HZAd<T>
    {
        static bool fetched;
        public static void Fetch() => fetched = true;
        public static bool IsAvailable() => fetched;
        public static void Show()
        {
            if (fetched) Console.WriteLine($"Heyzap: {typeof(T).Name} shown");
            fetched = false;
        }
    }

    public class HZInterstitialAd : HZAd<HZInterstitialAd> { }
    public class HZVideoAd : HZAd<HZVideoAd> { }
}
