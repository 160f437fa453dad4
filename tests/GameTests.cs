/*
 * Checks the game's scene flow from menu to race through Commands.Run, so every command costs
 * frames just as typed input does. The engine, the prefs and the ad stubs keep static state, so
 * the constructor resets them and registers the scenes before each test, and the tests run one at
 * a time. Standard output is captured so that "ad:", "url:" and "scene:" lines can be searched,
 * and the Debug.Log stream on standard error is discarded. The helpers reach a scene by its own
 * buttons and judge only active objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes that example/ builds, by the game's own buttons, as a player would.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before each one.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    /// <summary>
    /// Sees only active objects, so a hidden panel counts as not shown, and Text fails on a hidden
    /// object.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    static bool Shown(string name) => Find(name) != null;
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    static void Shop()
    {
        Engine.Load("MainMenu");
        Play("click playgame");
    }

    /// <summary>
    /// Level and bike are 0-based indices into the race scene's arrays: Race(1, bike: 2) shows
    /// Level2 and Bike2. The prefs are set before Shop loads the menu.
    /// </summary>
    static void Race(int level, int bike = 0)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Bike", bike);
        Shop();
        Play("click SelectMethod", "click Mode1");
    }

    [Fact]
    public void SplashLoadsTheMenuAfterFourSeconds()
    {
        Engine.Load("Splash");
        // 3.9 s is 234 frames, still short of the splash's 4 s; the 6 frames of 0.1 s bring it to
        // 240, and the requested load happens at the end of that Step.
        Play("wait 3.9");
        Assert.Equal("Splash", Engine.Scene);
        Play("wait 0.1");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(1, Pref("sound"));
    }

    [Fact]
    public void MainMenuSavesVolumesOpensPanelsAndStoreAndPlays()
    {
        Engine.Load("MainMenu");
        // The sliders change only their values; the saved prefs and volume show that the menu
        // script carries them over on a later frame.
        Play("slide MusicSlider 0.5", "slide SoundSlider 0.25");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.5f, Find("Music").GetComponent<AudioSource>().volume);

        Play("click settingbtn");
        Assert.True(Shown("SettingPanel"));
        // Escape is pressed only once the settings panel is closed, and it opens the exit panel.
        Play("click backmethod", "key Escape");
        Assert.False(Shown("SettingPanel"));
        Assert.True(Shown("ExitPanel"));
        Play("click Nobtn");
        Assert.False(Shown("ExitPanel"));

        Play("click RateUs", "click Moregame");
        Assert.Contains("url: https://play.google.com/store/apps/details?id=", output.ToString());
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=", output.ToString());
        Play("click playgame");
        Assert.Equal("BikeSelection", Engine.Scene);
        Play("click BackMethod");
        // Coming back to the menu restores the saved volumes into the new scene's sliders.
        Assert.Equal(0.5f, Find("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Sound"));
    }

    [Fact]
    public void BikeShopCyclesShowsCoinsMovesTheCameraAndSelects()
    {
        PlayerPrefs.SetInt("Coins", 300);
        // Pref "2" set to 1 marks bike 2 as owned; going back from bike 0 wraps round to it, which
        // shows Select instead of Buy.
        PlayerPrefs.SetInt("2", 1);
        Shop();
        Play("click Pervious");
        Assert.True(Shown("Price2") && Shown("Select"));
        Assert.False(Shown("Lock") || Shown("Buy") || Shown("Price0"));
        // Two steps forward from bike 2 wrap to bike 1; the 3 s give the camera time to move
        // towards that bike at x 10.
        Play("click Next", "click Next", "wait 3");
        Assert.True(Shown("Price1") && Shown("Lock") && Shown("Buy"));
        Assert.False(Shown("Select"));
        Assert.Equal("500 Cr", Text("PriceText"));
        Assert.Equal("300", Text("CoinText"));
        Assert.True(Find("BikeShop").transform.position.x > 10);

        Play("click Next", "click SelectMethod");
        Assert.Equal(2, Pref("Bike"));
        Assert.Equal("ModeSelection", Engine.Scene);

        Shop();
        Play("click BackMethod");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void BuyingNeedsEnoughCoinsAndTakesThePrice()
    {
        // 499 is one short of bike 1's price of 500, so the purchase must fail and leave the coins
        // and pref "1" alone.
        PlayerPrefs.SetInt("Coins", 499);
        Shop();
        Play("click Next", "click BuyMethod");
        Assert.True(Shown("Insufficient"));
        Assert.Equal(499, Pref("Coins"));
        Assert.Equal(0, Pref("1"));

        PlayerPrefs.SetInt("Coins", 500);
        // The Ok button gets the Insufficient object itself as its argument; with exactly 500
        // coins the purchase then goes through and leaves 0.
        Play("click Ok Insufficient", "click BuyMethod");
        Assert.False(Shown("Insufficient"));
        Assert.True(Shown("Congrats") && Shown("Select"));
        Assert.Equal(0, Pref("Coins"));
        Assert.Equal(1, Pref("1"));
    }

    [Fact]
    public void ModeSelectionLeadsToLevelsBackAndTheSavedLevel()
    {
        PlayerPrefs.SetInt("Level", 2);
        Shop();
        // With a saved level, Mode2 opens the level list, while Mode1 below goes straight to
        // "GamePlay 1" and shows Level3, index 2.
        Play("click SelectMethod", "click Mode2");
        Assert.Equal("LevelSelection", Engine.Scene);
        Play("click Back");
        Assert.Equal("ModeSelection", Engine.Scene);
        Play("click Back");
        Assert.Equal("BikeSelection", Engine.Scene);
        Play("click SelectMethod", "click Mode1");
        Assert.Equal("GamePlay 1", Engine.Scene);
        Assert.True(Shown("Level3"));
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndStartsTheChosenOne()
    {
        // An unlock of 2 opens levels 1 to 3, indices 0 to 2, and leaves the locks shown on 4 and
        // 5.
        PlayerPrefs.SetInt("UnlockLevel", 2);
        Shop();
        Play("click SelectMethod", "click Mode2");
        var open = Enumerable.Range(1, 5).Select(i => Find("Level" + i).GetComponent<Button>().interactable);
        Assert.Equal(new[] { true, true, true, false, false }, open);
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(i => Shown("Lock" + i)));
        Play("click Select1 2");
        Assert.Equal(2, Pref("Level"));
        Assert.Equal("GamePlay", Engine.Scene);
    }

    [Fact]
    public void LevelCountsDownThenRunsTheTimerToFail()
    {
        Race(1, bike: 2);
        Assert.True(Shown("Bike2") && Shown("Level2"));
        Assert.False(Shown("Bike0") || Shown("Level1"));
        // Half a second in, the display then moves one step per second: 3, 2, 1, 0, Go, then
        // empty. Level index 1 has a 90 s limit, so the timer reads 0:01:29 by then.
        Play("wait 0.5");
        foreach (var count in new[] { "3", "2", "1", "0", "Go", "" })
        {
            Play("wait 1");
            Assert.Equal(count, Text("CountDown"));
        }
        Assert.Equal("0:01:29", Text("Timer"));
        Assert.False(Shown("FailPanel"));
        Play("wait 90");
        Assert.True(Shown("FailPanel"));
        Assert.Equal(0, Time.timeScale);
        // Only the output written after this point is searched, so earlier ad lines do not count.
        var ads = output.ToString().Length;
        Play("click InitialAds", "wait 1");
        Assert.DoesNotContain("ad: ", output.ToString().Substring(ads));
    }

    [Fact]
    public void CheckpointAddsThreeSeconds()
    {
        Race(0);
        // Level index 0 has 60 s; after 6.5 s and the checkpoint the reading of 0:01:02 is above
        // that limit.
        Play("wait 6.5", "enter Checkpoint");
        Assert.Equal("0:01:02", Text("Timer"));
        Assert.True(Find("CheckpointSound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void FinishingTheHighestLevelOpensTheNextAndPaysOnce()
    {
        Race(0);
        Play("enter Finish", "wait 0.5");
        Assert.True(Shown("CompletePanel"));
        Assert.Equal(1, Pref("UnlockLevel"));
        Assert.Equal(200, Pref("Coins"));

        Play("click nextlevel");
        Assert.True(Find("Level2").GetComponent<Button>().interactable);
        // Finishing level index 0 again is no longer the highest unlocked level, so the unlock
        // stays at 1 and no second 200 coins are paid.
        Play("click Select1 0", "enter Finish", "wait 0.5");
        Assert.True(Shown("CompletePanel"));
        Assert.Equal(1, Pref("UnlockLevel"));
        Assert.Equal(200, Pref("Coins"));
    }

    [Fact]
    public void CrashShowsTheFailPanel()
    {
        Race(0);
        // The fail panel is expected between 1.5 s and 2.5 s after the crash, not at once.
        Play("crash", "wait 1.5");
        Assert.False(Shown("FailPanel"));
        Play("wait 1");
        Assert.True(Shown("FailPanel"));
    }

    [Fact]
    public void CoinTurnsUntilCollectedAndWaterFails()
    {
        Race(0);
        Play("wait 1");
        var turned = Find("Coin").transform.rotation.eulerAngles;
        Assert.True(turned.y > 0 && turned.x == 0 && turned.z == 0);
        Play("enter Coin");
        Assert.False(Shown("Coin"));
        Assert.Equal(1, GameManager.instance.coin);
        Assert.True(Find("CoinSound").GetComponent<AudioSource>().isPlaying);
        Assert.False(Shown("FailPanel"));
        Play("enter Water");
        Assert.True(Shown("FailPanel"));
    }

    [Fact]
    public void PauseResumeAndThePanelButtons()
    {
        Race(0);
        Play("click Paused");
        Assert.True(Shown("PausePanel"));
        Assert.False(Shown("PauseButton"));
        // Pausing only brings the time scale near zero, so the check allows a small remainder.
        Assert.True(Time.timeScale < 0.001f);
        Play("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Play("click Restart");
        Assert.Equal("GamePlay", Engine.Scene);
        Play("click Homebtn");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void BarrelExplodesOnATapOnItOrWhenHit()
    {
        Race(0);
        // The camera stands at (0, 0, -10) looking along z: a tap at x 0 sends the ray down the
        // road's centre, past the barrel at x 3, while a tap at x 3 meets the barrel's collider at
        // z 30.
        Play("tap 0 0");
        Assert.True(Shown("Barrel"));
        Play("tap 3 0");
        Assert.False(Shown("Barrel"));
        // Restart reloads the scene, so a fresh barrel stands again until the bike's contact
        // destroys it.
        Play("click Restart", "enter Barrel");
        Assert.False(Shown("Barrel"));
    }

    [Fact]
    public void AdsFallBackInOrderAndTheRewardPaysCoins()
    {
        Engine.Load("MainMenu");
        // Each ShowI_U_C click uses up the ad it shows, so the expected lines step through AdMob,
        // then Unity Ads, then Chartboost. InitialAds makes ads ready again, so ShowU_I_C shows
        // Unity Ads first.
        Play("click ShowI_U_C", "click ShowI_U_C", "click ShowI_U_C", "click ShowI_U_C", "click InitialAds", "click ShowU_I_C");
        var ads = output.ToString().Split('\n').Where(l => l.StartsWith("ad: ")).Select(l => l.Trim());
        Assert.Equal(new[] { "ad: AdMob banner", "ad: AdMob interstitial", "ad: Unity Ads video", "ad: Chartboost interstitial", "ad: Unity Ads video" }, ads);

        PlayerPrefs.SetInt("Coins", 100);
        // The Unity video was used up above, so the reward fails and pays nothing; after
        // InitialAds it finishes and pays 50.
        Play("click ShowRewardedVideoUnity");
        Assert.Equal(100, Pref("Coins"));
        Play("click InitialAds", "click ShowRewardedVideoUnity");
        Assert.Equal(150, Pref("Coins"));
    }
}
