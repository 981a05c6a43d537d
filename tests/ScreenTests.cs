// The menu, world, level-select and loading screens and the services, driven through the host.
using System;
using System.IO;
using System.Linq;
using AmberRespone;
using GooglePlayGames;
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Every test begins in MenuScene, booted by World's constructor, taps buttons by name through
/// Play, and matches the printed lines; direct calls on services are captured with Say, which keeps
/// that output out of Play's results.
/// </summary>
public class ScreenTests : World, IDisposable
{
    // The Play Games stand-in keeps its sign-in in a static: each test starts and ends signed out.
    public ScreenTests()
    {
        // The base constructor has already booted the game by the time this runs.
        SignOut();
    }

    /// <summary>
    /// xUnit disposes through IDisposable, which reaches this explicit method instead of World's
    /// public Dispose, so the base cleanup has to be called here by hand.
    /// </summary>
    void IDisposable.Dispose()
    {
        SignOut();
        // M9 sets the installed-package list; clearing it keeps later tests from seeing any
        // package as installed.
        Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", null);
        Dispose();
    }

    static void SignOut()
    {
        // The property is set by reflection; if no public property has that name, GetProperty
        // returns null and SetValue throws a NullReferenceException.
        typeof(PlayGamesPlatform).GetProperty("authenticated").SetValue(PlayGamesPlatform.Instance, false);
    }

    /// <summary>
    /// Play captures only from its own start, so anything the LoadScene call prints at once is not
    /// part of the returned text.
    /// </summary>
    string Load(string scene)
    {
        SceneManager.LoadScene(scene);
        return Play("wait 0.2");
    }

    // What a direct call prints.
    static string Say(Action call)
    {
        var was = Console.Out;
        var o = new StringWriter();
        Console.SetOut(o);
        call();
        Console.SetOut(was);
        return o.ToString();
    }

    static MoreGameData Data(string package, string name, string icon)
    {
        return new MoreGameData { packageName = package, name = name, icon = icon };
    }

    [Fact]
    public void M1_FirstStartSetsUpOnceWithMusicAndBanner()
    {
        // First-start defaults are checked before any action: max level 1, three lives, music and
        // sound on.
        Assert.Equal(1, PlayerPrefs.GetInt("pref_max_level"));
        Assert.Equal(3, GameSharedPref.GetLife());
        Assert.True(PlayerPrefs.GetInt("pref_music_on") == 1 && PlayerPrefs.GetInt("pref_sound_on") == 1);
        // Lowering lives and reloading the menu must keep 1, which proves the first-start setup
        // does not run a second time.
        GameSharedPref.SetLife(1);
        var o = Load("MenuScene");
        Assert.Equal(1, GameSharedPref.GetLife());
        Assert.Contains("♫ music menu", o);
        Assert.Contains("[ads] ShowBanner", o);
    }

    [Fact]
    public void M2_PlayClicksThenOpensMap()
    {
        // (?s) lets . cross newlines, so the click only has to come somewhere before the scene
        // change line.
        Assert.Matches("(?s)♪ smb_click.*== MapScene", Play("tap Play", "wait 1"));
    }

    [Fact]
    public void M3_MusicButtonTogglesAndKeepsTheSetting()
    {
        var o = Play("tap Music", "show");
        Assert.Contains("♫ music stops: menu", o);
        Assert.Contains("sprite Music: music_disable", o);
        // After a reload the menu music must not start and the disabled sprite must stay, so the
        // setting is saved.
        o = Load("MenuScene") + Play("show");
        Assert.DoesNotContain("♫ music menu", o);
        Assert.Contains("sprite Music: music_disable", o);
        Assert.Matches("(?s)♫ music menu.*sprite Music: music_enable", Play("tap Music", "show"));
    }

    [Fact]
    public void M4_SoundButtonSilencesSoundsAndKeepsTheSetting()
    {
        Assert.Contains("sprite Sound: sound_disable", Play("tap Sound", "show"));
        // With sound off, tapping Facebook prints nothing at all, not even the click.
        Assert.Empty(Play("tap Facebook"));
        Load("MenuScene");
        Assert.Contains("sprite Sound: sound_disable", Play("show"));
        Assert.Contains("sprite Sound: sound_enable", Play("tap Sound", "show"));
        Assert.Contains("♪ smb_click", Play("tap Facebook"));
    }

    [Fact]
    public void M5_RankSignsInThenShowsLeaderboardOnMenuAndMap()
    {
        // While signed out, Rank signs in first and then shows the leaderboards; on the map it
        // shows them straight away.
        Assert.Matches("(?s)signed in.*leaderboards", Play("tap Rank", "wait 1"));
        Assert.Contains("[play games] leaderboards", Play("tap Play", "wait 1", "tap Rank"));
    }

    [Fact]
    public void M6_FacebookOnlyClicks()
    {
        // Trim drops the line break around the output, so the click must be the only thing
        // printed.
        Assert.Equal("♪ smb_click", Play("tap Facebook", "wait 1").Trim());
    }

    [Fact]
    public void M7_EscapeAsksToExitNoClosesYesQuits()
    {
        var mm = Object.FindObjectOfType<MenuManager>();
        var pc = Object.FindObjectOfType<PopupConfirm>();
        Assert.Contains("text Title: Exit Game", Play("key Escape", "show"));
        Assert.True(mm.block.activeSelf && pc.popup.gameObject.activeSelf);
        Play("tap No", "wait 0.5");
        Assert.False(mm.block.activeSelf || pc.popup.gameObject.activeSelf || pc.fade.gameObject.activeSelf);
        // A notice popup with no Yes button: tapping No here leaves the menu block on, so hiding
        // the block belongs to the exit question.
        pc.Show("Notice", "Saved.", null).HideButtonYes();
        mm.block.SetActive(true);
        Play("tap No");
        Assert.True(mm.block.activeSelf);
        Assert.Contains("[app] quit", Play("key Escape", "tap Yes"));
    }

    [Fact]
    public void M8_ClearDataWipesSavedGameAtStart()
    {
        GameSharedPref.SetScore(500);
        GameSharedPref.SetLife(1);
        var old = Object.FindObjectOfType<MenuManager>();
        // The old manager is disabled and its public fields copied to a new one, so clearData is
        // already set when the new one runs its first frame.
        old.gameObject.SetActive(false);
        var mm = new GameObject("MenuManager").AddComponent<MenuManager>();
        foreach (var f in typeof(MenuManager).GetFields()) f.SetValue(mm, f.GetValue(old));
        mm.clearData = true;
        Play("wait 0.1");
        Assert.Equal(0, GameSharedPref.GetScore());
        // The wipe restores the first-start values: score 0 and three lives.
        Assert.Equal(3, GameSharedPref.GetLife());
    }

    [Fact]
    public void M9_MoreGamesListsLaunchesOrOpensStore()
    {
        Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", "com.a");
        var mg = Object.FindObjectOfType<MoreGameManager>();
        // An empty list shows the coming-soon panel.
        mg.SetData(new MoreGameData[0]);
        Assert.True(mg.commingSoon.activeSelf);
        // The test assembly's own file serves as the icon path, a file that exists.
        string icon = typeof(World).Assembly.Location;
        mg.SetData(new[] { Data("com.a", "Alpha", icon), Data("com.b", "Beta", icon) });
        var items = Object.FindObjectsOfType<MoreGameItem>();
        // Real sleeps and game waits alternate so the icon load can finish; after 100 tries it
        // gives up and the assert fails.
        for (int i = 0; i < 100 && items[0].image.mainTexture == null; i++)
        {
            System.Threading.Thread.Sleep(10);
            Play("wait 0.02");
        }
        Assert.NotNull(items[0].image.mainTexture);
        Assert.Equal(-600, mg.mainPanel.transform.localPosition.x);
        var o = Play("tap More Games", "show");
        Assert.True(mg.fade.activeSelf && Menu().block.activeSelf);
        // With only com.a installed, the notify count is 1 and the installed game offers Play Now.
        Assert.Contains("text NotifyCount: 1", o);
        Assert.Contains("text txtDownload: Play Now", o);
        Assert.Matches("(?s)ClickCrossAds / com.a.*launch com.a", Play("tap Alpha"));
        // The game that is not installed opens its store page instead of launching.
        Assert.Contains("market://details?id=com.b", Play("tap Beta"));
        Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", "com.a,com.b");
        mg.RefreshInstall();
        // Once both packages count as installed, RefreshInstall hides the notify icon.
        Assert.False(mg.notifyIcon.activeSelf);
        // A second tap on More Games closes the panel, the fade and the menu block.
        Play("tap More Games");
        Assert.False(mg.fade.activeSelf || Menu().block.activeSelf);
        Load("MenuScene");
        // The two items come back after a reload, which is why World's constructor clears the
        // static cache.
        Assert.Equal(2, Object.FindObjectsOfType<MoreGameItem>().Length);
    }

    static MenuManager Menu() { return Object.FindObjectOfType<MenuManager>(); }

    [Fact]
    public void M10_BackPluginLoadsAdAndBackKeyQuits()
    {
        // Opening the map loads the start-up ad; Escape there quits.
        Assert.Contains("[start-up ad] loadAd", Play("tap Play", "wait 1"));
        Assert.Contains("[app] quit", Play("key Escape"));
    }

    [Fact]
    public void S1_AnalyticsStartsWithPlatformAndEndsOnQuit()
    {
        // Quit output is captured with Say and added after the load output, so the two patterns
        // can check start and end in order.
        var o = Load("MenuScene") + Say(Application.Quit);
        // The backreference \1 requires the platform word after the id to appear again inside the
        // version string.
        Assert.Matches("(?s)init UA-12345678-9 (\\w+) Android-\\1-v1\\.0\\.0.*event StartGame", o);
        Assert.Matches("(?s)event EndGame.*timing EndGame / Lifetime / EndGame / 220 ms", o);
    }

    [Fact]
    public void S2_PlayGamesSignsInAtStartAndDropsScoresWhileSignedOut()
    {
        var gps = Object.FindObjectOfType<GPSManager>();
        // Signed out, PutScore prints nothing.
        Assert.Empty(Say(() => gps.PutScore(5, "board")));
        var g = new GameObject("GPS").AddComponent<GPSManager>();
        // A new manager with both flags set signs in on its first frame; the sign-in is shared, so
        // the original gps can then post.
        g.IsActive = g.IsAuthenticate = true;
        Assert.Contains("signed in", Play("wait 0.1"));
        var o = Say(() => { gps.PutTotalLevel(); gps.PutScore(7, "board"); gps.ShowLeaderBoard("board"); gps.ShowAchievementUI(); gps.UnLockAchievement("win", null); });
        // PutTotalLevel posts the saved max level, 1 in a fresh game.
        Assert.Contains("score 1 to YOUR_MAX_LEVEL_LEADERBOARD_ID", o);
        // The trailing "\n" pins the score to exactly 7.
        Assert.Contains("leaderboard board: 7\n", o);
        Assert.Matches("(?s)achievements UI.*achievement win 100%", o);
    }

    [Fact]
    public void S3_BillingStartsAndPurchaseAnswersUnpaid()
    {
        var iap = Object.FindObjectOfType<InAppManager>();
        // A nullable bool shows whether the callback ran at all; .Value throws if it never did.
        bool? paid = null;
        var o = Load("MenuScene") + Say(() => { iap.PurchaseProduct("remove_ads", r => paid = r.success); iap.QueryInventory(new[] { "coins_100" }); iap.ConsumeProduct("coins_100"); });
        Assert.False(paid.Value);
        Assert.Matches("(?s)purchase remove_ads: unpaid.*queryInventorySucceededEvent.*not owned: coins_100", o);
    }

    [Fact]
    public void S4_PushServiceStartsWithItsIds()
    {
        Assert.Contains("[push] OneSignal init YOUR_ONESIGNAL_APP_ID project YOUR_GOOGLE_PROJECT_NUMBER", Load("MenuScene"));
    }

    [Fact]
    public void S5_CrossAdManagerIsOneObjectKeptAcrossScenes()
    {
        var ad = Object.FindObjectOfType<RoosterCrossAdManager>();
        Play("tap Play", "wait 1", "tap Menu", "wait 0.1");
        // Assert.Single returns the one manager left, and Same requires it to be the instance from
        // before the scene changes.
        Assert.Same(ad, Assert.Single(Object.FindObjectsOfType<RoosterCrossAdManager>()));
    }

    [Fact]
    public void W1_WorldScreenShowsSavedGameAndBanner()
    {
        GameSharedPref.SetScore(1200);
        GameSharedPref.SetCoin(7);
        // Passlevel(4) makes the max level 5, which the screen shows as World 5.
        GameSharedPref.Passlevel(4);
        GameSharedPref.SetLife(2);
        var o = Play("tap Play", "wait 1", "show");
        Assert.Contains("[ads] ShowBanner", o);
        // Each value must end the line, so no longer text can pass the check.
        foreach (var s in new[] { "Score: 1200", "Time: 1:30", "Coins: 7", "World: World 5", "WorldTitle: World 5", "Lives: x  2" })
            Assert.Contains("text " + s + "\n", o);
    }

    [Fact]
    public void W2_WorldMenuGoesBackAndPlayStartsTheMaxLevel()
    {
        Assert.Contains("== MenuScene", Play("tap Play", "wait 1", "tap Menu", "wait 0.1"));
        // Passlevel(2) makes the max level 3, and Play on the world screen starts level 3.
        GameSharedPref.Passlevel(2);
        Assert.Matches("(?s)activity indicator.*== MainGameScene", Play("tap Play", "wait 1", "tap Play", "wait 0.1"));
        Assert.Equal(3, GameSharedPref.GetCurrentLevel());
    }

    [Fact]
    public void L1_LevelSelectLocksLevelsPastTheMaxAndScrollsToIt()
    {
        GameSharedPref.Passlevel(2);
        Load("LevelScene");
        var items = Object.FindObjectsOfType<MapItem>();
        // The check expects 32 items in level order, labelled Level 1 to Level 32.
        Assert.Equal(Enumerable.Range(1, 32).Select(i => "Level " + i), items.Select(i => i.txtLevel.text));
        // With a max level of 3, levels 4 to 32 show the disabled sprite with the lock; 1 to 3
        // stay open.
        Assert.Equal(Enumerable.Range(1, 32).Select(n => n > 3 ? "level_item_disable lock" : "level_item"),
            items.Select(i => i.GetComponent<UISprite>().spriteName + (i.lockSprite.activeSelf ? " lock" : "")));
        Assert.Equal(-400, Object.FindObjectOfType<MapManager>().gridMain.transform.localPosition.x);
    }

    [Fact]
    public void L2_UnlockedLevelClicksSetsLevelAndLoads()
    {
        GameSharedPref.Passlevel(2);
        Load("LevelScene");
        Assert.Matches("(?s)♪ smb_click.*== LoadingGameScene", Play("tap Level 2", "wait 1"));
        Assert.Equal(2, GameSharedPref.GetCurrentLevel());
    }

    [Fact]
    public void L3_LevelSelectBackGoesToMenu()
    {
        Load("LevelScene");
        Assert.Contains("== MenuScene", Play("tap Back", "wait 1"));
    }

    [Fact]
    public void L4_SpriteAnimationCyclesItsFrames()
    {
        Load("LevelScene");
        var hand = GameObject.Find("Hand").GetComponent<UISprite>();
        Play("wait 0.4");
        // 0.4 s in, the hand shows its second frame; by 1.4 s it is back on the first.
        Assert.Equal("hand_2", hand.spriteName);
        Play("wait 1");
        Assert.Equal("hand_1", hand.spriteName);
    }

    [Fact]
    public void D1_LoadingShowsLevelThenStartsGame()
    {
        GameSharedPref.SetCurrentLevel(4);
        SceneManager.LoadScene("LoadingGameScene");
        Assert.Matches("(?s)activity indicator \\(Small\\).*text LevelText: Level 4\n.*== MainGameScene", Play("wait 0.02", "show", "wait 0.1"));
    }

    /// <summary>
    /// Worked cases: 1 then 2 gives 3; 5 then 2 keeps 6 because the max never drops; 31 then 32
    /// stays at the cap of 32.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 3)]
    [InlineData(5, 2, 6)]
    [InlineData(31, 32, 32)]
    public void SavedGamePassLevelUnlocksNextCappedAndNeverLower(int before, int passed, int max)
    {
        GameSharedPref.Passlevel(before);
        GameSharedPref.Passlevel(passed);
        Assert.Equal(max, GameSharedPref.GetMaxLevel());
    }

    [Fact]
    public void SavedGameResetWorldStartsANewGame()
    {
        GameSharedPref.Passlevel(7);
        GameSharedPref.SetCurrentLevel(5);
        GameSharedPref.SetLife(0);
        GameSharedPref.ResetWorld();
        // A reset restores a max level of 1, current level 1 and three lives.
        Assert.Equal(new[] { 1, 1, 3 }, new[] { GameSharedPref.GetMaxLevel(), GameSharedPref.GetCurrentLevel(), GameSharedPref.GetLife() });
    }

    [Fact]
    public void TimerTextIsMinutesAndPaddedSeconds()
    {
        // 65 s is 1 minute and 5 seconds, padded to 1:05; 600 s gives 10:00.
        Assert.Equal("1:05", StringUtils.ConvertSecondToTimer(65));
        Assert.Equal("10:00", StringUtils.ConvertSecondToTimer(600));
    }

    [Fact]
    public void LockedLevelItemIgnoresClicks()
    {
        Load("LevelScene");
        // A fresh game's max level is 1, so level 5 is locked: nothing is printed and the current
        // level stays 1.
        Assert.Empty(Play("tap Level 5", "wait 1"));
        Assert.Equal(1, GameSharedPref.GetCurrentLevel());
    }

    [Fact]
    public void PurchaseWithoutCallbackAnswersThePreviousOne()
    {
        var iap = Object.FindObjectOfType<InAppManager>();
        int unpaid = 0;
        iap.PurchaseProduct("coins_100", r => unpaid += r.success ? 0 : 1);
        iap.PurchaseProduct("remove_ads", null);
        // The count reaches 2 because the null-callback purchase answers the first callback a
        // second time.
        Assert.Equal(2, unpaid);
    }
}
