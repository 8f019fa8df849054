/*
 * xUnit tests that drive the game without a device: Program.Start starts it at a scene index, and
 * Program.Command plays text commands such as wait, tap, toggle, tilt and slide. After the
 * commands, each test inspects objects found by type, saved PlayerPrefs or console output. Console
 * output is read by swapping Console.Out for a StringWriter before the steps run. Engine state,
 * saved prefs and the shared ad are static and outlive a test, so the constructor resets them, and
 * Menu and Play replay the common path from boot.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine's state is static

public class GameTests
{
    public GameTests() // each test starts with no saved progress, no ad and a network
    {
        // DeleteAll also rewrites PlayerPrefs.txt in the stub, so nothing saved by an earlier test
        // reaches this one through the file.
        PlayerPrefs.DeleteAll();
        // AdWithoutNetwork asserts the interstitial is still null after a failed request, which
        // holds only because it starts null here.
        Ad.interstitial = null;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.acceleration = Vector3.zero;
        Screen.sleepTimeout = 0;
    }

    static void Do(params string[] commands) { foreach (string command in commands) Program.Command(command); }

    /// <summary>
    /// Tests rely on this giving null when no such object exists, as BootsToTheMenu does before the
    /// menu loads.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>
    /// Output written before this call is not captured.
    /// </summary>
    static StringWriter Log()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    /// <summary>
    /// Trimming drops any carriage return left by splitting on line feeds; matching lines keep the
    /// order the ads were shown.
    /// </summary>
    static string[] AdsShown(StringWriter log) { return log.ToString().Split('\n').Where(l => l.Contains("ad shown")).Select(l => l.Trim()).ToArray(); }

    /// <summary>
    /// BootsToTheMenu shows the menu is absent 1.9 s after start and present by 2.1 s, hence the
    /// 2.1 s wait.
    /// </summary>
    static void Menu()
    {
        Program.Start(0);
        Do("wait 2.1");
    }

    static void Play() // level 1 from the menu, until the level is loaded
    {
        Menu();
        Do("tap 1", "tap Start", "wait 2.1");
    }

    /// <summary>
    /// Each pass deactivates then reactivates the object, so its enable logic runs once per pass;
    /// the rate prompt tests count showings this way.
    /// </summary>
    static void Enable(GameObject item, int times)
    {
        for (int i = 0; i < times; i++)
        {
            item.SetActive(false);
            item.SetActive(true);
        }
    }

    [Fact]
    public void BootsToTheMenu()
    {
        Program.Start(0);
        Do("wait 0.1");
        Loading_Manager loader = Find<Loading_Manager>();
        Assert.True(loader.Loading_Screen.activeSelf);
        Assert.True(Ad.interstitial.IsLoaded());
        Do("wait 1.8");
        Assert.Null(Find<UIManager>());
        Do("wait 0.2");
        Assert.NotNull(Find<UIManager>());
        // Checked with != rather than Assert.NotNull because a destroyed object can still be a C#
        // reference; this shows the loader outlived the scene change.
        Assert.True(loader != null);
        Assert.False(loader.Loading_Screen.activeSelf);
        Assert.False(loader.Button_Screen.activeSelf);
    }

    [Fact]
    public void MenuPanelsAndStore()
    {
        // Saving both purchases before the menu starts makes the store buttons open already marked
        // Purchased and disabled.
        PlayerPrefs.SetInt("Purchase_No_Ads", 1);
        PlayerPrefs.SetInt("HasNitrous", 1);
        StringWriter log = Log();
        Menu();
        UIManager ui = Find<UIManager>();
        // Each entry is one panel's hide flag: the menu starts with panel 0 shown, and tapping
        // Play hides it and shows panel 1.
        Assert.Equal(new[] { false, true, true }, ui.UIObjects.Select(a => a.GetBool("hide")));
        Do("tap Play");
        Assert.Equal(new[] { true, false, true }, ui.UIObjects.Select(a => a.GetBool("hide")));
        Do("tap Store");
        Assert.True(ui.GameStoreAnimator.GetBool("show"));
        Do("tap CloseStore", "tap MoreGames");
        Assert.False(ui.GameStoreAnimator.GetBool("show"));
        // The stub's Application.OpenURL prints the URL to the console, which is how the MoreGames
        // link is checked.
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", log.ToString());
        Assert.Equal("Purchased", ui.NoAdsText.text);
        Assert.False(ui.NoAdsButton.interactable);
        Assert.Equal("Purchased", ui.UnlockNitroText.text);
        Assert.False(ui.UnlockNitroButton.interactable);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        // A second UIManager added later removes its own object within 0.1 s and leaves the first
        // as Instance.
        GameObject second = new GameObject("SecondMenu");
        second.AddComponent<UIManager>();
        Do("wait 0.1");
        Assert.True(second == null);
        Assert.Same(ui, UIManager.Instance);
    }

    [Fact]
    public void LevelSelect()
    {
        PlayerPrefs.SetInt("Level_1_stars", 2);
        PlayerPrefs.SetInt("Level_2_stars", 1);
        Menu();
        Page_Assigner list = Find<Page_Assigner>();
        Transform level2 = list.transform.Find("2");
        Assert.Equal(new[] { "UnlockedStar", "LockedStar", "LockedStar" }, level2.Find("Level_Progress").Cast<Transform>().Select(s => s.GetComponent<Image>().sprite.name));
        // With level 1 at two stars and level 2 at one, level 3 is locked, shows its lock and has
        // its button disabled.
        Assert.Equal(new[] { false, false, true }, list.Levels.Select(l => l.Locked));
        Assert.False(level2.Find("Lock").gameObject.activeSelf);
        Assert.True(list.transform.Find("3").Find("Lock").gameObject.activeSelf);
        Assert.False(list.transform.Find("3").GetComponent<Button>().interactable);
        Assert.Equal("2\n", level2.Find("Text_btn").GetComponent<Text>().text);

        Do("tap 2");
        // Tapping button 2 saves 1, so CurrentScene holds a zero-based level index; the camera
        // jumps to point 2 and panel 2 is shown.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentScene"));
        CameraPointChanger camera = Find<CameraPointChanger>();
        Assert.Equal(camera.CameraPoints[2].position, camera.transform.position);
        Assert.Equal(camera.CameraPoints[2].rotation, camera.transform.rotation);
        Assert.False(UIManager.Instance.UIObjects[2].GetBool("hide"));
    }

    [Fact]
    public void LockedLevelTapDoesNothing()
    {
        Menu();
        Do("tap 3");
        // The default of -1 tells an unset key from a saved 0, since the constructor cleared every
        // key.
        Assert.Equal(-1, PlayerPrefs.GetInt("CurrentScene", -1));
        Assert.True(UIManager.Instance.UIObjects[2].GetBool("hide"));
    }

    [Fact]
    public void UnlockAllAndDeleteAll()
    {
        PlayerPrefs.SetInt("_TotalCoins", 5);
        Program.Start(1);
        Page_Assigner list = Find<Page_Assigner>();
        // Both flags are set before any time passes, and the first 0.1 s clears the coins and
        // opens every level with three stars.
        list.UnlockAll = list.DeleteAll = true;
        Do("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("_TotalCoins"));
        Assert.All(list.Levels, l => Assert.False(l.Locked));
        Assert.All(list.Levels, l => Assert.Equal(new[] { true, true, true }, l.stars));
    }

    [Fact]
    public void PlaysALevel()
    {
        PlayerPrefs.SetInt("Level_1_stars", 2);
        Menu();
        Loading_Manager loader = Find<Loading_Manager>();
        Do("tap 2", "tap Start");
        Assert.True(loader.Loading_Screen.activeSelf);
        Time.timeScale = 0.5f; // as if paused slow; the level puts it back
        // Level 2 loads between 3.9 s and 4.1 s after Start, and CurrentLevel then reads 1 for it.
        Do("wait 3.9");
        Assert.Null(Find<GameManager>());
        Do("wait 0.2");
        Assert.Equal(1, GameManager.instance.CurrentLevel);
        Assert.True(loader.Black_Screen.activeSelf);
        Assert.False(loader.Loading_Screen.activeSelf);
        Assert.False(loader.Button_Screen.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.3");
        Assert.False(loader.Black_Screen.activeSelf);
    }

    [Fact]
    public void AdsBetweenPlays()
    {
        StringWriter log = Log();
        Play();
        Do("tap Restart", "wait 2.1", "tap Restart", "wait 2.1");
        // The first play and two restarts alternate interstitial, video, interstitial; each
        // restart waits 2.1 s for the level to load again.
        Assert.Equal(new[] { "Interstitial ad shown", "Video ad shown: defaultZone", "Interstitial ad shown" }, AdsShown(log));

        Find<Loading_Manager>().adType = Loading_Manager.AdType.InterstitialOnly;
        Do("tap Restart", "wait 2.1", "tap Restart", "wait 2.1");
        // Skip(3) passes over the three ads already in the log, which keeps everything written
        // since the test began.
        Assert.Equal(new[] { "Interstitial ad shown", "Interstitial ad shown" }, AdsShown(log).Skip(3));
    }

    [Fact]
    public void VideoNotReadyFallsBackToInterstitial()
    {
        StringWriter log = Log();
        Play();
        Application.internetReachability = NetworkReachability.NotReachable; // the loaded interstitial stays
        Do("tap Restart", "wait 2.1");
        // The second showing, a video in AdsBetweenPlays, becomes an interstitial when no video is
        // ready.
        Assert.Equal(new[] { "Interstitial ad shown", "Interstitial ad shown" }, AdsShown(log));
    }

    [Fact]
    public void NoAdsWhenPurchased()
    {
        PlayerPrefs.SetInt("Purchase_No_Ads", 1);
        StringWriter log = Log();
        Menu();
        // With the purchase saved, no interstitial is even requested, so nothing can be shown
        // later.
        Assert.Null(Ad.interstitial);
        Do("tap 1", "tap Start", "wait 2.1", "tap Restart", "wait 2.1");
        Assert.Empty(AdsShown(log));
    }

    [Fact]
    public void LastLoadLevelWins()
    {
        Menu();
        UIManager menu = Find<UIManager>();
        Loading_Manager.instance.Load_Level(1, 1f);
        // The second call replaces the first: at 1.5 s the menu still exists, so the 1 s load
        // never ran, while the 2 s load has run by 2.1 s.
        Loading_Manager.instance.Load_Level(2, 2f, true);
        Do("wait 1.5");
        Assert.True(menu != null);
        Do("wait 0.6");
        Assert.NotNull(Find<GameManager>());
    }

    [Fact]
    public void InterstitialLifecycle()
    {
        Program.Start(0);
        Do("wait 0.1");
        InterstitialAd first = Ad.interstitial;
        Assert.True(first.IsLoaded());
        Ad.RequestInterstitial();
        Assert.Same(first, Ad.interstitial);
        Ad.ShowInterstitial();
        Assert.NotSame(first, Ad.interstitial); // closing it asked for the next
        Assert.True(Ad.interstitial.IsLoaded());

        Ad ad = Find<Ad>();
        ad.enabled = false;
        ad.enabled = true;
        first = Ad.interstitial;
        Assert.True(first.IsLoaded()); // asked again on resume
        Ad.ShowInterstitial();
        Assert.NotSame(first, Ad.interstitial); // closing still asks for the next
    }

    [Fact]
    public void AdWithoutNetwork()
    {
        StringWriter log = Log();
        Application.internetReachability = NetworkReachability.NotReachable;
        Ad.RequestInterstitial();
        Assert.Null(Ad.interstitial); // dropped, and not retried off a LAN

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Showing with no ad loaded shows nothing but requests one, and with the network back it
        // loads at once.
        Ad.ShowInterstitial();
        Assert.Empty(AdsShown(log));
        Assert.True(Ad.interstitial.IsLoaded());
    }

    [Fact]
    public void StartCountdown()
    {
        Play();
        PiezeTimer timer = Find<PiezeTimer>();
        Do("wait 2");
        // Two seconds after the level loads the countdown reads 2, and three more bring it to 0.
        Assert.Equal(2, timer.PiezeTime);
        Do("wait 3");
        Assert.Equal(0, timer.PiezeTime);
    }

    [Fact]
    public void Settings()
    {
        Menu();
        SettingsManager settings = Find<SettingsManager>();
        Do("tap QualityUp", "wait 0.1", "toggle Music_on", "toggle FX_on", "toggle Gyro_on");
        // One QualityUp from a fresh start gives level 2, named High; switching music and effects
        // to their on toggles sets both mixer volumes to -80 and saves 0, while the gyro saves 1.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("QualitySettings"));
        Assert.Equal("High", settings.QsettingText.text);
        settings.mixer.GetFloat("MusicVol", out float music);
        settings.mixer.GetFloat("FXVol", out float effects);
        Assert.Equal(new[] { -80f, -80f }, new[] { music, effects });
        Assert.Equal(new[] { 0, 0, 1 }, new[] { "MsToggle", "FxToggle", "GyroToggle" }.Select(k => PlayerPrefs.GetInt(k)));

        Program.Start(1);
        Do("wait 0.1");
        settings = Find<SettingsManager>();
        // After a restart the six toggles come back as saved: music and effects off, gyro on.
        Assert.Equal(new[] { true, false, true, false, false, true }, new[] { settings.MsToggle_off, settings.MsToggle_on, settings.FXgroup_off, settings.FXgroup_on, settings.GyroToggle_off, settings.GyroToggle_on }.Select(t => t.isOn));
        Assert.Equal("High", settings.QsettingText.text);
    }

    [Fact]
    public void QualityStaysInRangeAndNitrousNeedsCoins()
    {
        PlayerPrefs.SetInt("_TotalCoins", 999);
        Menu();
        SettingsManager settings = Find<SettingsManager>();
        Do("tap QualityUp", "tap QualityUp", "wait 0.1");
        // Quality stops at High after two steps up and at Low, saved as 0, after three steps down.
        Assert.Equal("High", settings.QsettingText.text);
        Do("tap QualityDown", "tap QualityDown", "tap QualityDown", "wait 0.1");
        Assert.Equal("Low", settings.QsettingText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("QualitySettings", -1));

        // 999 coins is one short of the price: BuysNitrousForCoins takes 1200 down to 200, so
        // nitrous costs 1000.
        Do("tap Nitrous", "tap Buy");
        Assert.True(settings.NoEnoughCoins.activeSelf);
        Assert.Equal(999, PlayerPrefs.GetInt("_TotalCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("HasNitrous"));
    }

    [Fact]
    public void BuysNitrousForCoins()
    {
        PlayerPrefs.SetInt("_TotalCoins", 1200);
        Menu();
        SettingsManager settings = Find<SettingsManager>();
        Do("tap Nitrous");
        Assert.True(settings.BuyNitrousPanel.activeSelf);
        Do("tap Buy");
        Assert.Equal(200, PlayerPrefs.GetInt("_TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("HasNitrous"));
        Assert.Equal("200", Find<GarageManager>().CoinsText.text);
        Assert.Equal("NitrousGreen", settings.BuyNitrousBTN.GetComponent<Image>().sprite.name);

        // After a restart the button stays green and tapping it no longer opens the buy panel.
        Program.Start(1);
        Do("wait 0.1", "tap Nitrous");
        settings = Find<SettingsManager>();
        Assert.Equal("NitrousGreen", settings.BuyNitrousBTN.GetComponent<Image>().sprite.name);
        Assert.False(settings.BuyNitrousPanel.activeSelf);
    }

    [Fact]
    public void RatePrompt()
    {
        StringWriter log = Log();
        Program.Start(1);
        Do("wait 0.1");
        Assert.Null(Find<RatePanel>()); // the start screen's box hides itself
        Program.Start(2);
        Do("wait 0.1");
        RatePanel rate = Find<RatePanel>();
        // From a fresh start, the first extra enable leaves the panel hidden with Later at 2, and
        // the next shows it and resets Later to 0.
        Enable(rate.gameObject, 1);
        Assert.False(rate.PanelParent.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Later"));
        Enable(rate.gameObject, 1);
        Assert.True(rate.PanelParent.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Later"));

        Do("tap Rate");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.stuntcargame", log.ToString());
        rate.PanelParent.SetActive(false);
        // After rating, three more enables never show the panel again.
        Enable(rate.gameObject, 3);
        Assert.False(rate.PanelParent.activeSelf);
    }

    [Fact]
    public void RatePromptNever()
    {
        Program.Start(2);
        Do("wait 0.1");
        RatePanel rate = Find<RatePanel>();
        rate.Never();
        // After Never, the panel stays hidden through three enables.
        Enable(rate.gameObject, 3);
        Assert.False(rate.PanelParent.activeSelf);
    }

    [Fact]
    public void TiltsTheCamera()
    {
        PlayerPrefs.SetInt("GyroToggle", 1);
        Program.Start(2);
        PivotCameraGyro pivot = Find<PivotCameraGyro>();
        pivot.TiltMutiply = 10;
        Do("tilt 0.5", "wait 1");
        // With TiltMutiply at 10, a tilt of 0.5 gives a roll of -5 degrees after 1 s.
        Assert.Equal(-5, pivot.transform.localEulerAngles.z, 3);
        Do("tilt 0.01", "wait 0.1");
        Assert.Equal(-3, pivot.transform.localEulerAngles.z, 1); // back at half speed
        Do("wait 1");
        // A tilt of 0.01 ends at 0, not -0.1, within another second.
        Assert.Equal(0, pivot.transform.localEulerAngles.z, 3);

        PlayerPrefs.SetInt("GyroToggle", 0);
        Program.Start(2);
        Do("wait 0.1");
        // With the gyro option saved as 0, the camera pivot is disabled once the scene starts.
        Assert.False(Find<PivotCameraGyro>().enabled);
    }

    [Fact]
    public void LeavesSkidMarks()
    {
        Program.Start(2);
        SkidMarksManager skids = Find<SkidMarksManager>();
        Do("slide 1 1", "wait 0.1");
        Transform mark = skids.LeftParent.GetChild(0);
        Assert.Equal(1, skids.LeftParent.childCount);
        Assert.Equal(1, skids.RightParent.childCount);
        // When the left wheel stops sliding, its mark leaves the left parent but still exists,
        // detached with no parent.
        Do("slide 0 1", "wait 0.1");
        Assert.Equal(0, skids.LeftParent.childCount);
        Assert.True(mark != null);
        Assert.Null(mark.parent);
    }

    [Fact]
    public void SkidMarksNeedDriftAndGround()
    {
        Program.Start(2);
        SkidMarksManager skids = Find<SkidMarksManager>();
        Do("slide 0.3 1", "wait 0.1"); // 0.29 rad
        Assert.Equal(0, skids.LeftParent.childCount);
        Do("slide 1 1", "wait 0.1");
        Transform mark = skids.LeftParent.GetChild(0);
        // A left wheel off the ground detaches its mark while the right wheel's mark stays.
        skids.LeftWHeel.isGrounded = false;
        Do("wait 0.1");
        Assert.Null(mark.parent);
        Assert.Equal(1, skids.RightParent.childCount);
    }

    [Fact]
    public void LevelLook()
    {
        PlayerPrefs.SetInt("CurrentScene", 1); // level 2, theme 1
        Program.Start(2);
        SkyboxManager look = Find<SkyboxManager>();
        look.skyboxindex = 2;
        Do("wait 0.1");
        _Skyboxes sky = look.Skyboxes[2];
        // Index 2, set before any time passes, picks the skybox, ambient gradient, reflection and
        // sun colour, while CurrentScene 1 picks skin 1 for the level materials.
        Assert.Same(sky.Skybox, RenderSettings.skybox);
        Assert.Equal(sky.Gradient, new[] { RenderSettings.ambientSkyColor, RenderSettings.ambientEquatorColor, RenderSettings.ambientGroundColor });
        Assert.Same(sky.reflection, RenderSettings.customReflection);
        Assert.Equal(sky.SunColor, look.Sun.color);
        Assert.Equal(look.Skins[1].Textures, look.LevelMaterials.Select(m => m.GetTexture(Shader.PropertyToID("_MainTex"))));
    }

    [Fact]
    public void SkyboxIndexRandomOrFourAsThree()
    {
        Program.Start(2);
        Do("wait 0.1");
        // Left alone the index is random between 0 and 3; an index of 4 uses skybox 3.
        Assert.InRange(Find<SkyboxManager>().skyboxindex, 0, 3);
        Program.Start(2);
        Find<SkyboxManager>().skyboxindex = 4;
        Do("wait 0.1");
        Assert.Same(Find<SkyboxManager>().Skyboxes[3].Skybox, RenderSettings.skybox);
    }

    [Fact]
    public void CopiesTheLightmap()
    {
        Program.Start(2);
        Do("wait 0.1");
        lightMapAssign building = Find<lightMapAssign>();
        Renderer own = building.GetComponent<Renderer>();
        Renderer baked = building.prefab.GetComponent<Renderer>();
        // The building's renderer takes the lightmap indices and scale-offset of its prefab's
        // renderer.
        Assert.Equal(baked.lightmapIndex, own.lightmapIndex);
        Assert.Equal(baked.realtimeLightmapIndex, own.realtimeLightmapIndex);
        Assert.Equal(baked.lightmapScaleOffset, own.lightmapScaleOffset);
    }

    [Fact]
    public void SkidMarksRemoveThemselves()
    {
        Program.Start(2);
        Do("slide 1 1", "wait 0.1");
        Transform mark = Find<SkidMarksManager>().LeftParent.GetChild(0);
        // A mark still exists 2.9 s after it was made and is gone by 3.2 s.
        Do("wait 2.8");
        Assert.True(mark != null);
        Do("wait 0.3");
        Assert.True(mark == null);
    }

    [Fact]
    public void PlayButtonSound()
    {
        Menu();
        Do("tap Play");
        Assert.True(GameObject.Find("Play").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Analytics()
    {
        StringWriter log = Log();
        Menu();
        // The menu logs a screen view and tapping Play logs an event, both with the exact text
        // checked here.
        Assert.Contains("Analytics screen view: <name of the screen>", log.ToString());
        Do("tap Play");
        Assert.Contains("Analytics event: <category of your event> / <name of your event>", log.ToString());
    }
}
