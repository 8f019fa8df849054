// The start: does the Unity player's part. It gives the engine the build's three scenes, made from the game's
// components and wired as the scene files would be, loads scene 0, runs the loop and then reads commands from
// standard input: wait S, tap NAME, toggle NAME, tilt X, slide X Z, show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds and starts the loader scene, runs one frame, then passes each input line to Command
    /// until ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Start(0);
        // One frame of 1 / 50 = 0.02 s, in which the loader's behaviours get Awake, OnEnable and
        // Start. A scene load asked for during this frame is built only at the next Step, that is,
        // on the first wait.
        Engine.Step(1 / Engine.FrameRate);
        Console.WriteLine("Commands: wait S, tap NAME, toggle NAME, tilt X, slide X Z, show");
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Start(int buildIndex) // the scene list of the build, then the scene
    {
        // The array's order is the build index: Loader is 0, Menu is 1 and Level is 2. Any build
        // index passed to SceneManager.LoadSceneAsync picks its scene from this list.
        Engine.Scenes = new Action[] { Loader, Menu, Level };
        Engine.Start(buildIndex);
    }

    public static void Command(string line)
    {
        // Splitting with RemoveEmptyEntries turns "  tap   Play " into ["tap", "Play"]. A blank
        // line gives no words and is ignored.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        // GameObject.Find matches the exact name of the first active object. A name that is
        // missing, inactive or under an inactive parent gives null, and tap or toggle then does
        // nothing.
        GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null; // active objects only
        switch (word[0])
        {
            case "wait":
                // The frame count is seconds times 50, rounded: wait 1.5 runs 75 frames of 0.02 s,
                // while wait 0.005 rounds 0.25 down and runs none.
                Engine.Run(Number(word[1]));
                break;
            case "tap":
                Button button = target == null ? null : target.GetComponent<Button>();
                // For Play, the listeners are the three added in Menu: the panel change to index
                // 1, the sound and the analytics click.
                if (button != null && button.interactable) button.onClick.Invoke(); // a locked button does nothing
                break;
            case "toggle":
                Toggle toggle = target == null ? null : target.GetComponent<Toggle>();
                // The flip goes through the isOn property, not a click. In Menu only Music_on,
                // FX_on and Gyro_on were given a listener, so flipping an _off toggle runs no
                // listener added in this file.
                if (toggle != null) toggle.isOn = !toggle.isOn;
                break;
            case "tilt":
                // Only the accelerometer's x is set and y and z go back to 0. The value stays
                // until the next tilt.
                Input.acceleration = new Vector3(Number(word[1]), 0, 0);
                break;
            case "slide":
                // This sets the car's velocity directly, and CarController.Update turns it into
                // driftAngle on the next frame. With the car unrotated, forward is (0, 0, 1), so
                // slide 1 1 gives 45 degrees, about 0.785 radians. The Level scene's Car must be
                // active, since FindObjectOfType looks at active objects only.
                UnityEngine.Object.FindObjectOfType<CarController>().GetComponent<Rigidbody>().velocity = new Vector3(Number(word[1]), 0, Number(word[2]));
                break;
            case "show":
                foreach (GameObject root in Engine.Roots) Show(root.transform, "");
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The invariant culture reads a dot as the decimal point whatever the machine's locale, so
    /// tilt 0.5 means a half everywhere.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Show(Transform item, string indent) // the active objects as a tree, with what the player sees of them
    {
        // Returning before the recursion drops an inactive object's whole subtree, so checking
        // activeSelf is enough and a child under an inactive parent is never reached.
        if (!item.gameObject.activeSelf) return;
        string line = indent + item.name;
        Text text = item.GetComponent<Text>();
        Image image = item.GetComponent<Image>();
        Toggle toggle = item.GetComponent<Toggle>();
        Button button = item.GetComponent<Button>();
        Animator animator = item.GetComponent<Animator>();
        if (text != null) line += " text \"" + text.text.Trim() + "\"";
        // An Image with no sprite prints nothing after the word sprite, since ?. gives null and
        // concatenating null adds nothing.
        if (image != null) line += " sprite " + image.sprite?.name;
        if (toggle != null) line += toggle.isOn ? " on" : " off";
        if (button != null) line += button.interactable ? " button" : " button (not interactable)";
        // A bool the Animator was never given reads false, so both print False until a script sets
        // them.
        if (animator != null) line += " hide " + animator.GetBool("hide") + " show " + animator.GetBool("show");
        Console.WriteLine(line);
        foreach (Transform child in item) Show(child, indent + "  ");
    }

    /// <summary>
    /// The GameObject constructor registers the object with Engine, and no behaviour on it is awake
    /// yet, so SetActive here sends no messages. Components added later wake on the next Step, and
    /// only if the object is active in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject item = new GameObject(name);
        if (parent != null) item.transform.parent = parent.transform;
        item.SetActive(active);
        return item;
    }

    /// <summary>
    /// The object is always active, and the new component sits second on it, after the Transform
    /// the constructor adds.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Make<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    static Toggle MakeToggle(string name, GameObject parent, UnityAction<bool> onValueChanged = null)
    {
        Toggle toggle = Make<Toggle>(name, parent);
        if (onValueChanged != null) toggle.onValueChanged.AddListener(onValueChanged);
        return toggle;
    }

    static Sprite Art(string name) { return new Sprite { name = name }; } // blank placeholder art

    static void Loader() // scene 0
    {
        GameObject loader = Make("Loader");
        Loading_Manager manager = loader.AddComponent<Loading_Manager>();
        manager.adType = Loading_Manager.AdType.InterstitialAndVideoAds;
        manager.NumOfInterstitialPerVideoAd = 1;
        manager.Loading_Screen = Make("Loading_Screen", loader);
        // Black_Screen and Button_Screen start inactive, so tap and show pass them over until
        // something activates them, while Loading_Screen starts active.
        manager.Black_Screen = Make("Black_Screen", loader, false);
        manager.Button_Screen = Make("Button_Screen", loader, false);
        loader.AddComponent<Ad>();
        loader.AddComponent<DontDestroy_OnLOad>();
    }

    static void Menu() // scene 1
    {
        GoogleAnalyticsV4 analytics = Make<GoogleAnalyticsV4>("Analytics");
        UIManager ui = Make<UIManager>("Menu");
        GameObject menu = ui.gameObject;
        // The array order fixes the panel indexes: 0 is MainPanel, 1 is LevelsPanel and 2 is
        // LevelStartPanel, so Play's ChangeUI(1) names LevelsPanel.
        ui.UIObjects = new[] { Make<Animator>("MainPanel", menu), Make<Animator>("LevelsPanel", menu), Make<Animator>("LevelStartPanel", menu) };
        GameObject main = ui.UIObjects[0].gameObject;

        Button play = MakeButton("Play", main, () => ui.ChangeUI(1));
        play.gameObject.AddComponent<AudioSource>();
        play.onClick.AddListener(play.gameObject.AddComponent<TriggerSound>()._TriggerSound);
        AnalyticsExamples clicks = play.gameObject.AddComponent<AnalyticsExamples>();
        // The click component on Play gets the Analytics object made at the top of this scene.
        clicks.googleAnalytics = analytics;
        play.onClick.AddListener(clicks.On_Click);

        Page_Assigner levels = Make<Page_Assigner>("LevelList", ui.UIObjects[1].gameObject);
        levels.LockedStar = Art("LockedStar");
        levels.UnlockedStar = Art("UnlockedStar");
        // Each level button is named by its number, so tap 2 presses the second one. Note that
        // Find takes the first active object of that name anywhere, not only in LevelList.
        for (int i = 1; i <= 3; i++)
        {
            GameObject level = Make<Button>("" + i, levels.gameObject).gameObject;
            GameObject progress = Make("Level_Progress", level);
            for (int star = 1; star <= 3; star++) Make<Image>("Star" + star, progress);
            Make("Lock", level);
            Make<Text>("Text_btn", level);
        }
        MakeButton("Start", ui.UIObjects[2].gameObject, ui.StartGame);

        ui.GameStoreAnimator = Make<Animator>("GameStore", menu);
        GameObject store = ui.GameStoreAnimator.gameObject;
        MakeButton("Store", main, ui.ShowGameStore);
        MakeButton("CloseStore", store, ui.HideGameStore);
        ui.NoAdsButton = Make<Button>("NoAds", store);
        ui.NoAdsText = Make<Text>("NoAdsText", ui.NoAdsButton.gameObject);
        ui.UnlockNitroButton = Make<Button>("UnlockNitro", store);
        ui.UnlockNitroText = Make<Text>("UnlockNitroText", ui.UnlockNitroButton.gameObject);
        MakeButton("MoreGames", main, ui.OpenMoreGames);

        CameraPointChanger camera = Make<CameraPointChanger>("MenuCamera");
        // Point i stands at (5i, 1, -10), turned 30i degrees about y. Point 2 is at (10, 1, -10)
        // facing 60 degrees, and ChangeCameraAngle(2) copies exactly that position and rotation to
        // MenuCamera. The points are roots, not children of the camera.
        camera.CameraPoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            camera.CameraPoints[i] = Make("CameraPoint" + i).transform;
            camera.CameraPoints[i].position = new Vector3(5 * i, 1, -10);
            camera.CameraPoints[i].rotation = Quaternion.Euler(0, 30 * i, 0);
        }

        SettingsManager settings = Make<SettingsManager>("Settings", main);
        GameObject panel = settings.gameObject;
        settings.QsettingStrings = new[] { "Low", "Medium", "High" };
        settings.QsettingText = Make<Text>("Quality", panel);
        MakeButton("QualityDown", panel, settings.PrevQS);
        MakeButton("QualityUp", panel, settings.NextQS);
        settings.mixer = new AudioMixer();
        settings.MsToggle_off = MakeToggle("Music_off", panel);
        // Each setting is a pair of toggles, and only the one named _on carries the
        // SettingsManager listener.
        settings.MsToggle_on = MakeToggle("Music_on", panel, settings.MusicToggle);
        settings.FXgroup_off = MakeToggle("FX_off", panel);
        settings.FXgroup_on = MakeToggle("FX_on", panel, settings.FXToggle);
        settings.GyroToggle_off = MakeToggle("Gyro_off", panel);
        settings.GyroToggle_on = MakeToggle("Gyro_on", panel, settings.GyroToggle);
        settings.BuyNitrousBTN = MakeButton("Nitrous", panel, settings.OpenBuyNitrous);
        settings.BuyNitrousBTN.gameObject.AddComponent<Image>().sprite = Art("NitrousGrey");
        settings.ButtonNitrousStates = Art("NitrousGreen");
        settings.BuyNitrousPanel = Make("BuyNitrousPanel", panel, false);
        MakeButton("Buy", settings.BuyNitrousPanel, settings.BuyNitrous);
        settings.NoEnoughCoins = Make("NoEnoughCoins", panel, false);

        // GarageManager.Start writes the saved _TotalCoins into Coins on the Menu's first frame,
        // showing 0 when nothing was saved.
        Make<GarageManager>("Garage", main).CoinsText = Make<Text>("Coins", main);
        Make<RatePanel>("CoinBox", main).isStartScreen = true;
    }

    static void Level() // scene 2
    {
        // There are three levels: level 1 wears theme 1, and levels 0 and 2 keep the int default
        // 0. GameManager.Awake takes CurrentLevel from the saved CurrentScene, which is 0 when
        // unset.
        Make<GameManager>("GameManager").LevelManager = new[] { new GameManager.Level(), new GameManager.Level { theme = 1 }, new GameManager.Level() };

        SkyboxManager look = Make<SkyboxManager>("SkyboxManager");
        look.skyboxindex = -1;
        look.Sun = Make<Light>("Sun");
        // The loop fills arrays that SkyboxManager must already hold. For i = 2 the gradient is
        // (0, 0, 2), (0, 2, 0), (2, 0, 0) and the sun's blue is 2 / 4 = 0.5.
        for (int i = 0; i < look.Skyboxes.Length; i++)
        {
            Color[] gradient = { new Color(0, 0, i), new Color(0, i, 0), new Color(i, 0, 0) };
            look.Skyboxes[i] = new _Skyboxes { name = "Sky" + i, Skybox = new Material { name = "Sky" + i }, reflection = new Cubemap { name = "Reflection" + i }, Gradient = gradient, SunColor = new Color(1, 1, i / 4f) };
        }
        for (int skin = 0; skin < look.Skins.Length; skin++)
        {
            look.Skins[skin].name = "Skin" + skin;
            look.Skins[skin].Textures = new Texture[5];
            // Every skin gets five textures named by skin and slot, so skin 1, slot 3 is Skin1_3.
            for (int i = 0; i < 5; i++) look.Skins[skin].Textures[i] = new Texture { name = "Skin" + skin + "_" + i };
        }
        for (int i = 0; i < look.LevelMaterials.Length; i++) look.LevelMaterials[i] = new Material { name = "Level" + i };

        SkidMarksManager skids = Make<SkidMarksManager>("Car");
        GameObject car = skids.gameObject;
        // The Rigidbody sits on the Car object itself, where both CarController.Start and the
        // slide command look for it.
        car.AddComponent<Rigidbody>();
        skids.controller = car.AddComponent<CarController>();
        skids.LeftWHeel = Make<WheelCollider>("LeftWheel", car);
        skids.RightWHeel = Make<WheelCollider>("RightWheel", car);
        skids.LeftWHeel.isGrounded = skids.RightWHeel.isGrounded = true;
        skids.LeftParent = Make("LeftSkids", skids.LeftWHeel.gameObject).transform;
        skids.RightParent = Make("RightSkids", skids.RightWHeel.gameObject).transform;
        // The prefab starts inactive, so its TimeObjectDestruct never wakes on its own, while
        // copies made with Instantiate come out active.
        skids.SkidMark = Make("SkidMark", null, false).transform; // the prefab
        skids.SkidMark.gameObject.AddComponent<TimeObjectDestruct>();

        Make<PivotCameraGyro>("CameraPivot");
        GameObject track = Make<PiezeTimer>("Track").gameObject;
        Make("StartPiece", track).tag = "StartPiece";

        lightMapAssign building = Make<lightMapAssign>("Building");
        building.gameObject.AddComponent<Renderer>();
        building.prefab = Make("BuildingPrefab", null, false);
        Renderer baked = building.prefab.AddComponent<Renderer>();
        baked.lightmapIndex = 2;
        baked.realtimeLightmapIndex = 1;
        baked.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.25f, 0);

        RatePanel rate = Make<RatePanel>("RateBox");
        // RatePanel starts inactive, so tap and show cannot reach its Rate and Never buttons until
        // the panel is activated.
        rate.PanelParent = Make("RatePanel", null, false);
        MakeButton("Rate", rate.PanelParent, rate.Rate);
        MakeButton("Never", rate.PanelParent, rate.Never);
        // Restart is a parentless, active button in the Level scene. The lambda reads
        // Loading_Manager.instance only when tapped, and the 2 it passes is Level's build index.
        MakeButton("Restart", null, () => Loading_Manager.instance.Load_Level(2, 2f, true)); // the level's restart button
    }
}
