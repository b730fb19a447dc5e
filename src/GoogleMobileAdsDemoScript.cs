/*
 * Keeps one Google Mobile Ads manager object that survives scene loads. Other scripts find it with
 * GameObject.Find("ForAdd") and call its public methods. Start loads a bottom banner and two
 * interstitials. A show request waits 0.2 s and then shows the ad if it has loaded; otherwise it
 * rebuilds both interstitials. Closing an interstitial restores audio and rebuilds both, so the
 * next show request has a fresh ad loading.
 */
using System;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private BannerView bannerView;
    /// <summary>
    /// The static field holds the first instance, so scenes that contain another copy of this
    /// object hand back to the existing one.
    /// </summary>
    private static GoogleMobileAdsDemoScript instance = null;

    private InterstitialAd interstitial;
    private InterstitialAd interstitialVideo;

    // Use this for initialization
    private void Start()
    {
        RequestBanner();
        RequestInterstitial();
        RequestInterstitialVideo();

    }

    public static GoogleMobileAdsDemoScript Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // This runs before the duplicate check, so every copy's Awake reaches it. The PlayerPrefs
        // flag inside it limits the actual initialization.
        Requestsend();
        if (instance != null && instance != this)
        {
            // The return stops a duplicate from replacing the instance that already persists.
            Destroy(gameObject);
            return;
        }
        instance = this;

        DontDestroyOnLoad(gameObject);
    }

    public void rateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");
    }

    public void MoreGamesLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void showB()
    {
        // bannerView is created in Start, so these banner calls need Start to have run on this
        // instance.
        bannerView.Show();
    }

    public void HideBannerAds()
    {
        bannerView.Hide();
    }

    void RequestInterstitialVideo()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // Both interstitials share the same handlers. Muting, unmuting and reloading therefore
        // apply to whichever of them fired.
        interstitialVideo = new InterstitialAd(adUnitId);
        interstitialVideo.AdLoaded += HandleInterstitialLoaded;
        interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitialVideo.AdOpened += HandleInterstitialOpened;
        interstitialVideo.AdClosing += HandleInterstitialClosing;
        interstitialVideo.AdClosed += HandleInterstitialClosed;
        interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitialVideo.LoadAd(createAdRequest());
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        bannerView.LoadAd(createAdRequest());
    }

    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adUnitId);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        // A fresh request is built for every load. Each request carries the same test devices,
        // keyword and targeting settings.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    private void ShowInterstitial()
    {
        StartCoroutine(addInterstitial());
    }

    IEnumerator addInterstitial()
    {
        // The short wait runs on this persistent object, so a show request made just before a
        // scene change still completes after the load.
        yield return new WaitForSeconds(0.2f);
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
            // On a miss the caller gets no ad this time. Both interstitials are destroyed and
            // requested again so a later call can succeed.
            Request_GoogleADS();
        }
    }

    private void ShowInterstitialVideo()
    {
        StartCoroutine(addInterstitialVideo());
    }

    IEnumerator addInterstitialVideo()
    {
        yield return new WaitForSeconds(0.2f);
        if (interstitialVideo.IsLoaded())
        {
            interstitialVideo.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
            Request_GoogleADS();
        }
    }


    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // AudioListener.volume 0 silences all game audio while the ad covers the screen. The
        // closing handler sets it back to 1.
        AudioListener.volume = 0;
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        AudioListener.volume = 1;
        print("HandleInterstitialClosing event received");
        // Both interstitials are rebuilt even if only one was shown, and the other one's loaded ad
        // is discarded.
        Request_GoogleADS();
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    public void Request_GoogleADS()
    {
        // Each old ad is destroyed before RequestInterstitial and RequestInterstitialVideo replace
        // the fields. The previous objects are released rather than simply overwritten.
        interstitial.Destroy();
        RequestInterstitial();

        interstitialVideo.Destroy();
        RequestInterstitialVideo();
    }

    #endregion

    public void showI()
    {
        ShowInterstitial();
    }

    public void showIV()
    {
        ShowInterstitialVideo();
    }

    public void Requestsend()
    {
        // GetInt returns 0 when the key is missing, so the SDK initializes on first launch only.
        // Storing any nonzero value, here 13, skips it afterwards.
        if (PlayerPrefs.GetInt("test") == 0)
        {
            Tutela.TutelaSDK.InitializeWithAPIKey("YOUR_TUTELA_API_KEY");
            PlayerPrefs.SetInt("test", 13);
        }
    }
}
