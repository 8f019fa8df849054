using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ad : MonoBehaviour
{
    private static string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    /// <summary>
    /// Static, so one interstitial is shared by every Ad component and survives scene changes.
    /// </summary>
    public static InterstitialAd interstitial;

    public static Loading_Manager LM;

    static void Interstitial_OnAdLoaded(object sender, EventArgs e)
    {
    }

    static void Interstitial_OnAdFailedToLoad(object sender, EventArgs e)
    {
        // HideBlackScreen already asks for a new ad, so on a LAN connection a second request may
        // follow, and it would do nothing if the first one had already made an ad.
        HideBlackScreen();
        interstitial = null;
        Debug.Log("REQUEST FAILED!");
        // Retries only on a local area network connection, so a failed load on mobile data is not
        // retried here.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) RequestInterstitial();
    }

    static void Interstitial_OnAdClosed(object sender, EventArgs e)
    {
        HideBlackScreen();
        // The ad is nulled before the new request, because RequestInterstitial only makes an ad
        // when the field is null.
        interstitial = null;
        RequestInterstitial();
    }

    static void Interstitial_OnAdOpening(object sender, EventArgs e)
    {
    }

    void OnEnable()
    {
        if (LM) Start(); // on a resume, ask again for the ad that OnDisable released
    }

    void OnDisable()
    {
        // The handlers are static, so they are removed here to stop them firing after this
        // component is disabled, and the shared ad goes with them, so the next request makes a
        // new one with its handlers.
        if (interstitial != null)
        {
            interstitial.OnAdOpening -= Interstitial_OnAdOpening;
            interstitial.OnAdClosed -= Interstitial_OnAdClosed;
            interstitial.OnAdLoaded -= Interstitial_OnAdLoaded;
            interstitial.OnAdFailedToLoad -= Interstitial_OnAdFailedToLoad;
            interstitial = null;
        }
    }

    private void Start()
    {
        LM = GetComponent<Loading_Manager>();   // loading screen animation manager to show a white screen

        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0) // if the player did not buy the no ad version
        {
            RequestInterstitial();  // request a new ad
        }
    }

    private static AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public static void RequestInterstitial() // Request New AD
    {
        print("Requesting Interestial");  // a test to see if the Ad has been requested

        // Only one ad is made at a time; calling this again while an ad exists does nothing.
        if (interstitial == null)  // if not requested
        {
            interstitial = new InterstitialAd(adUnitId);	// set the request to the interstitial ad method 
            // Called when an ad is shown.
            interstitial.OnAdOpening += Interstitial_OnAdOpening;

            // Called when the ad is closed.
            interstitial.OnAdClosed += Interstitial_OnAdClosed;

            // Called when an ad request has successfully loaded.
            interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
            // Called when an ad request failed to load.
            interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;


            interstitial.LoadAd(createAdRequest()); //load the new interstitial ad

        }
    }

    public static void HideBlackScreen() // a function to call when the ad is done and loading a new one
    {
        // Only asks for a new ad; nothing is hidden here.
        RequestInterstitial(); // Request New AD
    }

    public static void ShowInterstitial()  // show my interstittial ad
    {
        Debug.Log("SHOW AD!!"); // test to see if the Ad has been shown

        // In the Windows editor this makes an extra request but goes on to the normal checks
        // below.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        { // if the platform is pc
            HideBlackScreen(); // request a new ad
        }

        // This check has no default, so a missing key reads as 0 and ads still show.
        if (PlayerPrefs.GetInt("Purchase_No_Ads") == 0) // if the player did not buy the no ad version
        { //and the interstitial is valid shows an ad
            print("ShowInterestial() Called"); // test to see if the ad has been activated

            if (interstitial != null) // if the ad is good te be shown
            {
                // When the ad has not loaded yet it is skipped for this play, and a request
                // follows instead.
                if (interstitial.IsLoaded()) // if the ad is loaded then prompt it
                {
                    interstitial.Show(); // prompt it
                }
                else { HideBlackScreen(); } // the ad didn't load
            }
            else { HideBlackScreen(); } // ad is not valid for some reason
        }
        else { HideBlackScreen(); } // the player bought the no ad version
    }
}
