// The game's scenes, which Unity would load from its scene files (not in the repo): each builder makes the
// objects and sets the scripts' fields as the inspector would.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Keys are the names the game's scripts load; "GamePlay" and "GamePlay 1" both build the same
    /// race scene. Engine.Load needs this to have run.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Splash"] = SplashScene;
        Engine.Scenes["MainMenu"] = MenuScene;
        Engine.Scenes["BikeSelection"] = ShopScene;
        Engine.Scenes["ModeSelection"] = ModeScene;
        Engine.Scenes["LevelSelection"] = LevelsScene;
        Engine.Scenes["GamePlay"] = Engine.Scenes["GamePlay 1"] = RaceScene;
    }

    // Splash.cs is this version's splash, splash.2.cs the other version's; the scene holds both.
    static void SplashScene()
    {
        var logo = Obj("Splash");
        // Both scripts sit on one object, so each gets the same Awake, Start and Update messages.
        logo.AddComponent<Splash>();
        logo.AddComponent<splash>();
    }

    static void MenuScene()
    {
        // The ad ids only need to be non-empty: the ad stubs treat an empty id as nothing to load.
        var ads = Obj("AdManager").AddComponent<AdManager>();
        ads.isShowBanner = true;
        ads.AndroidBannerID = "admob-banner";
        ads.AndroidInterstitialID = "admob-interstitial";
        ads.AndroidUnityAds = "unity-ads-game";
        ads.RewadedVideoID = "admob-rewarded";

        var menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.SettingPanel = Obj("SettingPanel", active: false);
        menu.ExitPanel = Obj("ExitPanel", active: false);
        // Fields can be passed as out arguments, so Loading fills menu.loadingbar directly.
        menu.LoadingPanel = Loading(out menu.loadingbar);
        Sounds(out menu.BGMusic, out menu.buttontap);
        menu.MusicSlider = Add<Slider>("MusicSlider");
        menu.SoundSlider = Add<Slider>("SoundSlider");
        // Both sliders start at full volume.
        menu.MusicSlider.value = menu.SoundSlider.value = 1;
    }

    static void ShopScene()
    {
        var shopObject = Obj("BikeShop");
        var shop = shopObject.AddComponent<RCCCarChange>();
        // The camera sits on the shop's own object, so moving the shop moves the view. The bikes
        // stand 10 apart in x; the tests expect x past 10 after moving to Bike1.
        shop.mainCamera = shopObject.AddComponent<Camera>();
        shop.vehicles = new[] { Obj("Bike0"), Obj("Bike1", x: 10), Obj("Bike2", x: 20) };
        // The prices and price images run parallel to vehicles: bike i costs TruckPrice[i] and
        // shows PriceImage[i]. Only Price0 starts shown, matching bike 0.
        shop.TruckPrice = new[] { 0, 500, 1500 };
        shop.PriceImage = new[] { Obj("Price0"), Obj("Price1", active: false), Obj("Price2", active: false) };
        shop.Lock = Obj("Lock", active: false);
        shop.Buy = Obj("Buy", active: false);
        shop.Select = Obj("Select");
        shop.insuffcent = Obj("Insufficient", active: false);
        shop.Congrats = Obj("Congrats", active: false);
        shop.Loading = Loading(out shop.loadingbar);
        shop.CoinTxt = Add<Text>("CoinText");
        shop.PriceText = Add<Text>("PriceText");
        shop.CameraDis = 5;
        Sounds(out shop.BGMusic, out shop.buttontap);
    }

    static void ModeScene()
    {
        var mode = Obj("ModeSelection").AddComponent<ModeSelection>();
        mode.LoadingPanel = Loading(out mode.loadingbar);
        Sounds(out mode.BGMusic, out mode.buttontap);
    }

    static void LevelsScene()
    {
        var levels = Obj("LevelSelection").AddComponent<LevelSelection>();
        // Buttons and locks share an index: Locks[i] is a child of LevelButtons[i], so hiding a
        // button also hides its lock. Names count from 1 while indices count from 0.
        levels.LevelButtons = new GameObject[5];
        levels.Locks = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            levels.LevelButtons[i] = Add<Button>("Level" + (i + 1)).gameObject;
            levels.Locks[i] = Obj("Lock" + (i + 1), levels.LevelButtons[i]);
        }
        levels.LoadingPanel = Loading(out levels.loadingbar);
        Sounds(out levels.BGMusic, out levels.buttontap);
    }

    // The bike stands at the origin, the camera 10 back looking along z; the Barrel lies off the road at x 3.
    static void RaceScene()
    {
        var game = Obj("GameManager").AddComponent<GameManager>();
        // One time limit in seconds per level, by the same index as Levels: the level at index 1
        // gets 90. Every level starts inactive and the game shows the chosen one.
        game.timers = new float[] { 60, 90, 120, 150, 180 };
        game.Levels = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var level = game.Levels[i] = Obj("Level" + (i + 1), active: false);
            // Along the road in z: checkpoint at 20, barrel at 30, coin at 40, water at 60 and
            // finish at 100. The tags "finish", "coin" and "fall" are what the game's scripts tell
            // apart.
            var checkpoint = Trigger("Checkpoint", level, "Untagged", 20).AddComponent<AddTimer>();
            checkpoint.mirrormusic = Add<AudioSource>("CheckpointSound", checkpoint.gameObject);
            Trigger("Finish", level, "finish", 100).AddComponent<LevelComplete>();
            // Setting y selects turning about the y axis; the tests expect x and z to stay 0.
            Trigger("Coin", level, "coin", 40).AddComponent<RotationScript>().y = true;
            Trigger("Water", level, "fall", 60);
            Trigger("Barrel", level, "Untagged", 30, x: 3).AddComponent<ClickOrTapToExplode>();
        }
        game.bikes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The bikes have no parent and all carry the Player tag; they start inactive, so
            // Commands.Bike finds whichever one the game activates.
            var bike = game.bikes[i] = Trigger("Bike" + i, null, "Player", 0);
            bike.SetActive(false);
            bike.AddComponent<player>();
            bike.AddComponent<CheckLevelFail>();
        }
        // The MainCamera tag is what Camera.main looks for. The z of -10 puts the camera behind
        // the road, so a screen ray at x 3 reaches the barrel.
        game.CameraLinstner = Obj("Main Camera", tag: "MainCamera", z: -10);
        game.CameraLinstner.AddComponent<Camera>();
        game.CameraLinstner.AddComponent<AudioListener>();

        game.levelCompletePanel = Obj("CompletePanel", active: false);
        game.levelfailPanel = Obj("FailPanel", active: false);
        game.PausePanel = Obj("PausePanel", active: false);
        game.LoadingPanel = Loading(out game.loadingbar);
        game.pauseBtn = Obj("PauseButton");
        game.countdownText = Add<Text>("Timer");
        game.CountDown1 = Add<Text>("CountDown");
        game.Panel = Obj("Panel", active: false);
        Sounds(out game.BGMusic, out game.buttontap);
        game.coinsound = Add<AudioSource>("CoinSound");
    }

    /// <summary>
    /// The position is set before the active flag, and the parent comes from the given object's
    /// transform; a null parent leaves a root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The new object is named after the component's role; callers reach it through .gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static GameObject Trigger(string name, GameObject parent, string tag, float z, float x = 0)
    {
        var o = Obj(name, parent, tag: tag, x: x, z: z);
        // The collider is what Physics.Raycast and the enter command's GetComponent<Collider>
        // find.
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Loading(out Image bar)
    {
        var panel = Obj("LoadingPanel", active: false);
        bar = Add<Image>("LoadingBar", panel);
        // Overrides Image's default fill of 1, so the bar starts empty.
        bar.fillAmount = 0;
        return panel;
    }

    /// <summary>
    /// Every scene makes its own Music and Tap objects. The previous scene's objects are destroyed
    /// on load unless kept, so a name like "Music" finds this scene's one.
    /// </summary>
    static void Sounds(out AudioSource music, out AudioSource tap)
    {
        music = Add<AudioSource>("Music");
        tap = Add<AudioSource>("Tap");
    }
}
