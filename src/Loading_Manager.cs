using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Loading_Manager : MonoBehaviour
{
    /// <summary>
    /// Single instance; a second copy destroys its own GameObject in Awake.
    /// </summary>
    public static Loading_Manager instance; // this script instance

    private AsyncOperation async; // link to the async methods

    public GameObject Loading_Screen;   // black screen on level load
    public GameObject Black_Screen; // loading new level game object
    public GameObject Button_Screen;    // restart, pause.....etc' level buttons

    private bool isGameScene;   // controlls if the current scene is the game play level

    private int LvlToLoad;  // the number of level to load

    private int PlayNumber; // the number of time the game played while the same session is active

    public enum AdType
    {
        InterstitialOnly, InterstitialAndVideoAds
    };
    public AdType adType;  // project settings for the ad type for the game
    public string gameId; // unity add id to disaplay the ad

    public int NumOfInterstitialPerVideoAd = 1; // for project setting
    public string VideoAdIntegrationID = "defaultZone";
    public bool enableTestMode = true;

    void Awake()
    {
        // A duplicate still runs the rest of Awake, so it starts another load before it is
        // destroyed.
        if (instance != null) Destroy(this.gameObject);
        else instance = this;

        // Every Awake, including one on a duplicate, schedules a load of scene 1 after 2 seconds.
        Load_Level(1, 2f); // loading level on starting the game
    }

    void Start()
    {

    }

    /// <summary>
    /// ShowBlack marks the target as the gameplay scene, and that choice drives what
    /// OnLevelWasLoaded shows.
    /// </summary>
    public void Load_Level(int LevelNumber, float Delay, bool ShowBlack = false) // loading new level
    {
        isGameScene = ShowBlack; // the current scene is the game play one if this variable is true

        Loading_Screen.SetActive(true); // display the black screen
        LvlToLoad = LevelNumber; // level number that needs to be loaded

        // Cancelling first means only the last call's level and delay take effect.
        CancelInvoke("Load_Now"); // loading
        Invoke("Load_Now", Delay);
    }

    void Load_Now() // delay method
    {
        StartCoroutine(Load_Level_Dynamically(LvlToLoad)); // start loading a new level while the black screen is shown
    }

    IEnumerator Load_Level_Dynamically(int LevelToLoad) // async loading the new level
    {
        async = SceneManager.LoadSceneAsync(LevelToLoad); // load the new level async

        while (!async.isDone) // not done then increase progress
        {
            print(async.progress); // test to see the progress
            yield return null;
        }
    }

    /// <summary>
    /// This older Unity callback runs after each scene load; which branch runs depends on the last
    /// Load_Level call.
    /// </summary>
    void OnLevelWasLoaded() // displays the Ad after loading a specific scene
    {
        if (isGameScene) // if the game play level, then display the Ad
        {
            Button_Screen.SetActive(true); // set the interior UI (buttons)
            Show_Ad_Now(); // show Ad
            Loading_Screen.SetActive(false); // disable the black screen
        }
        else
        {
            Loading_Screen.SetActive(false); // on main menu disable the loading screens
            Button_Screen.SetActive(false);
        }
    }

    void StartPiece() // starts the counter on the game play level
    {
        // It looks up the tagged object twice, so the message goes to the root of whichever object
        // is found.
        if (GameObject.FindGameObjectWithTag("StartPiece")) // if the pref exists (the counter)

            GameObject.FindGameObjectWithTag("StartPiece").transform.root.BroadcastMessage("StartCounter", SendMessageOptions.DontRequireReceiver);

        /* here it finds the right counter, the root of the counter object receives the "StartCounter" message */
    }

    public void Show_Ad_Now() // shows one of the methods for Ad the converted to the next play
    {
        // PlayNumber is per session, because it is not saved.
        PlayNumber++; // add to the current count of the time played

        Black_Screen.SetActive(true); // interior ad
        Loading_Screen.SetActive(false); // loading screen animation off
        Button_Screen.SetActive(false); // projec interface off (play, pause, restart) buttons
        // Time scale is put back to normal in case the game was paused before the load.
        Time.timeScale = 1f;

        // The countdown starts one second after the ad call, whether or not an ad was shown.
        Invoke("StartPiece", 1f);

        if (adType == AdType.InterstitialAndVideoAds)
        {
            // With the default of 1, plays go interstitial, then video, and the count resets to 0
            // after each video.
            if (PlayNumber > NumOfInterstitialPerVideoAd)     // if played more than the required time so far
            {
                PlayNumber = 0; // reset the count
                Show_Skippable_Video_Ad(); // play the video ad
            }
            else { Ad.ShowInterstitial(); } // play an interstitial ad
        }
        else if (adType == AdType.InterstitialOnly)
        {
            Ad.ShowInterstitial(); // play an interstitial ad
        }
        // The black screen always closes after 0.3 seconds, even while an ad is still up.
        Invoke("Destroid", 0.3f); // start game play
    }

    void Destroid() // so after the new game is loading and beings, it's closed leaving the game play screen clear
    {
        Black_Screen.SetActive(false); // avoiding the white screen that stays stuck on some Androids after new level loading
    }

    void Show_Skippable_Video_Ad() // there are 2 ad types the interstittial ad and the video ad, this method shows the video ad
    {
        // No default here, so a missing key reads as 0 and the video ad is allowed.
        if (PlayerPrefs.GetInt("Purchase_No_Ads") == 0)
        {
            if (Advertisement.IsReady(VideoAdIntegrationID))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = Give_Free_Time;
                Advertisement.Show(VideoAdIntegrationID, options);
            }
            else
            {
                // A video that is not ready falls back to an interstitial, and PlayNumber has
                // already been reset.
                Ad.ShowInterstitial(); // if video ad is not ready preview an interstitial ad
            }
        }
        else
        {
            Black_Screen.SetActive(false); // the player bought the no adds version
        }
    }

    /// <summary>
    /// Every result just closes the black screen, so no reward depends on how the video ended.
    /// </summary>
    private void Give_Free_Time(ShowResult result) // reward the player after video ad 
    {
        switch (result)
        {
            case ShowResult.Finished: // if the player watched to the end
                Black_Screen.SetActive(false); // close loading screen
                break;
            case ShowResult.Skipped: // if the player exited the video ad before it's end ( the video ad will still be counted as 1 play ()
                Black_Screen.SetActive(false); // close loading screen
                break;
            case ShowResult.Failed: // somehow if the ad failed to load
                Black_Screen.SetActive(false); // close loading screen
                break;
        }
    }
}
