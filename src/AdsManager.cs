/*
 * Runs analytics and ads for the whole game. Start keeps the object alive across scene loads,
 * opens a Flurry session, starts Heyzap, fetches an interstitial and polls once a second to show a
 * startup ad. The static methods fetch or show Heyzap interstitial and video ads.
 * LoadMyCrossPromotionAds posts this game's package and platform to an ad server;
 * OnRequestFinished then reads the JSON reply, stores a store link and downloads banner images
 * into shared fields on Constants.
 */
using UnityEngine;
using System;
using BestHTTP;
using Analytics;
using Heyzap;

public class AdsManager : MonoBehaviour
{
    private string _androidApiKey = "YOUR_FLURRY_API_KEY";
    private IAnalytics service;
    /// <summary>
    /// Counts calls to ShowBootupAds; starting at 1 allows seven retries, so an interstitial has
    /// roughly eight seconds after the first check to become available.
    /// </summary>
    int boutupCounter = 1;

    // Private Member to CrossPromotionDownloadedData
    private class CrossPromotionDownloadedData
    {
        public string packageName;
        public string mainMenuAdLink;
        public string subMenuHorozontalAdLink;
        public string subMenuVerticalAdLink;
        public string popUpMenuAdLink;
        public string quitMenuAdLink;
    }

    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
        service = MonoSingleton<Flurry>.Instance;
        service.SetLogLevel(LogLevel.All);
        service.StartSession(string.Empty, _androidApiKey);

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        LoadInstertitialsAds();
        Invoke("ShowBootupAds", 1);
    }

    public void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        // A failed request has no response, and a failed reply's body is no JSON: the ads stay as
        // they were.
        if (response == null || !response.IsSuccess)
        {
            return;
        }
        CrossPromotionDownloadedData adsFetchedData = JsonUtility.FromJson<CrossPromotionDownloadedData>(response.DataAsText);

        // A reply that promotes this same game changes nothing, so the game never advertises
        // itself.
        if (Constants.PakageName == adsFetchedData.packageName)
        {
            return;
        }
        // Opens the promoted game's page through the Android store's market scheme.
        Constants.CrossPromotionGameUrl = "market://details?id=" + adsFetchedData.packageName;

        // The three downloads run independently. Each callback replaces only its own sprite, in
        // whatever order replies arrive, and a failed download leaves it as it was. The sprite
        // covers the whole texture with its pivot at the bottom-left.
        HTTPRequest bannerRequest = new HTTPRequest(new Uri(adsFetchedData.mainMenuAdLink), (newRequest, newResponse) =>
        {
            if (newResponse == null || !newResponse.IsSuccess)
            {
                return;
            }
            Constants.MenuAdsSprite = Sprite.Create(newResponse.DataAsTexture2D, new Rect(0, 0, newResponse.DataAsTexture2D.width, newResponse.DataAsTexture2D.height), new Vector2(0, 0));
        });
        bannerRequest.Send();

        bannerRequest = new HTTPRequest(new Uri(adsFetchedData.subMenuHorozontalAdLink), (newRequest, newResponse) =>
        {
            if (newResponse == null || !newResponse.IsSuccess)
            {
                return;
            }
            Constants.SubmenuSprite = Sprite.Create(newResponse.DataAsTexture2D, new Rect(0, 0, newResponse.DataAsTexture2D.width, newResponse.DataAsTexture2D.height), new Vector2(0, 0));
        });
        bannerRequest.Send();
        bannerRequest = new HTTPRequest(new Uri(adsFetchedData.quitMenuAdLink), (newRequest, newResponse) =>
        {
            if (newResponse == null || !newResponse.IsSuccess)
            {
                return;
            }
            Constants.QuitAdsSprite = Sprite.Create(newResponse.DataAsTexture2D, new Rect(0, 0, newResponse.DataAsTexture2D.width, newResponse.DataAsTexture2D.height), new Vector2(0, 0));
        });
        bannerRequest.Send();
    }

    public void LoadMyCrossPromotionAds()
    {
        HTTPRequest request = new HTTPRequest(new Uri("http://ads.example/ads.php"), HTTPMethods.Post, OnRequestFinished);
        request.AddField("package", "com.example.extreme.driving.adventure"); // Send Pakage Name tp Server for Filter to New Game WhiteListed
        request.AddField("platform", "android");// Send Platform Name of Device
        request.Send();

    }

    void HideBanner()
    {
    }
    public static void LoadInstertitialsAds()
    {
        HZInterstitialAd.Fetch();
    }
    public static void ShowInstertitialsAds()
    {
        HZInterstitialAd.Show();
    }
    public static void LoadVideoAds()
    {
        HZVideoAd.Fetch();
    }
    /// <summary>
    /// Has an effect only on Android; when no video ad is ready, an interstitial is shown in its
    /// place.
    /// </summary>
    public static void ShowVideoAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                
            }
            else
            {
                HZInterstitialAd.Show();
            }

        }
    }
    public static void LoadAllAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            HZVideoAd.Fetch();
            // Fetch Insterstital Ads
            HZInterstitialAd.Fetch();
        }
    }

    /// <summary>
    /// When no interstitial is ready, schedules itself again one second later until the counter
    /// reaches 8, then gives up without showing anything.
    /// </summary>
    private void ShowBootupAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
            else
            {
                if (boutupCounter < 8)
                {
                    Invoke("ShowBootupAds", 1);
                    boutupCounter++;
                }
            }
        }

   }
}
