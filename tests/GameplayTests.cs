// The main game's jobs (G1-G26 in JOBS.md) played on the small levels in tests/scenes, then the
// rules they rest on.
using Rooster;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test seeds saved values through GameSharedPref, loads a scene with Level, then drives input
/// and time with Play command strings, checking the text that Level and Play return along with
/// object state; G1 passes 4 as Level's second argument and expects "Lives: 4" on the HUD.
/// </summary>
public class GameplayTests : World
{
    /// <summary>
    /// Read again on every use, so a value copied into a local, as in BodyStepsSmallToBigToBigFire,
    /// is a snapshot to compare with later.
    /// </summary>
    static Vector3 At { get { return Hero.transform.position; } }

    /// <summary>
    /// G1 expects the body set with GameSharedPref.SetBodyMario before Level to show up here.
    /// </summary>
    static MarioBodyEnum Body { get { return Hero.GetPlayerController2D.GetMarioBody; } }

    static string Clip(Component c) { return c.GetComponent<tk2dSpriteAnimator>().clipName; }

    /// <summary>
    /// The APCamera's world position, looked up on every read; inside this class the name Camera
    /// refers to this property, not to UnityEngine.Camera.
    /// </summary>
    static Vector3 Camera { get { return Find<APCamera>().transform.position; } }

    [Fact]
    public void G1_LevelStartsWithSavedStateHeroAtBeginAndCameraClamped()
    {
        GameSharedPref.SetScore(1500);
        GameSharedPref.SetCoin(7);
        GameSharedPref.SetBodyMario(MarioBodyEnum.Big);
        string said = Level(1, 4);
        Assert.Contains("♫ music play", said);
        Assert.Contains("[analytics] screen MainGame_Level1", said);
        Assert.Contains("[ads] HideBanner", said);
        Assert.Equal(new Vector3(3.5f, 1), At);
        Assert.Equal(MarioBodyEnum.Big, Body);
        Assert.Equal(Vector3.one, Hero.transform.localScale);
        string hud = Play("show");
        Assert.Contains("text Score: 1500", hud);
        Assert.Contains("text Lives: 4", hud);
        Assert.Contains("text Coins: 7", hud);
        Assert.Equal(6.5f, Camera.x);
        Play("hold Right", "wait 0.9");
        Assert.Equal(At.x, Camera.x);
        Play("wait 1");
        Assert.Equal(9.5f, Camera.x);
    }

    [Fact]
    public void G2_TimerCountsDownEachSecondAsMinutesAndSeconds()
    {
        Level(1);
        Assert.Contains("text Timer: 1:01", Play("show"));
        Assert.Contains("text Timer: 1:00", Play("wait 1", "show"));
        Assert.Contains("text Timer: 0:59", Play("wait 1", "show"));
    }

    [Fact]
    public void G3_WalkingButtonsAndKeyboardTurnAndMoveTheHero()
    {
        Level(1);
        Assert.Contains("sprite BtnLeft: button_left_active", Play("press BtnLeft", "wait 0.3", "show"));
        Assert.True(At.x < 3);
        Assert.Equal(new Vector3(-0.7f, 0.7f, 0.7f), Hero.transform.localScale);
        Assert.Equal("Walk", Clip(Hero));
        // Releasing the left button brings back its idle sprite; that is checked here before the
        // keyboard walk to the right.
        Assert.Contains("sprite BtnLeft: button_left", Play("release BtnLeft", "hold Right", "wait 0.5", "show"));
        Assert.True(At.x > 4);
        Assert.Equal(0.7f, Hero.transform.localScale.x);
        Play("let Right", "wait 0.1");
        Assert.Equal("Idle", Clip(Hero));
    }

    [Fact]
    public void G4_JumpButtonsJumpHighAndLowWithTheHeadLiveBriefly()
    {
        Level(1);
        Play("hold Jump", "wait 0.15", "let Jump");
        Assert.True(At.y > 1.8f);
        // The wait of one second first lets the hero land from the held jump.
        Assert.Contains("♪ smb_jump-small", Play("wait 1", "tap BtnJump", "wait 0.05"));
        Assert.True(At.y > 1.8f);
        Assert.True(Hero.head.activeSelf);
        Assert.Equal("JumpUp", Clip(Hero));
        Play("wait 0.3");
        Assert.False(Hero.head.activeSelf);
        Assert.Equal("JumpFall", Clip(Hero));
        Play("wait 0.5", "tap SmallJump", "wait 0.05");
        Assert.InRange(At.y, 1.1f, 1.5f);
    }

    [Fact]
    public void G5_BlockCoinGivesOneCoinThenIsSpent()
    {
        Level(3);
        Assert.Contains("♪ smb_coin", Play("tap BtnJump", "wait 1"));
        Assert.Equal("BrickDeath", Find<BlockCoin>().GetComponent<tk2dSprite>().spriteName);
        Assert.DoesNotContain("♪ smb_coin", Play("tap BtnJump", "wait 1"));
        Assert.Equal(1, GameUIManager.Instance.totalCoin);
        Assert.Equal(200, GameUIManager.Instance.totalScore);
    }

    [Fact]
    public void G6_TouchingACoinGivesACoinAndAFloatingScore()
    {
        Level(5);
        string said = Play("hold Right", "wait 0.5", "show");
        Assert.Contains("♪ smb_coin", said);
        Assert.Contains("text HudText: 200", said);
        Assert.Contains("text Coins: 1", said);
        Assert.Equal(200, GameUIManager.Instance.totalScore);
        Assert.Null(Find<Coin>());
    }

    [Fact]
    public void G7_StarProtectsForFourteenSecondsWithStarMusic()
    {
        Level(6);
        string said = Play("tap BtnJump", "wait 1.5", "hold Right", "wait 2");
        Assert.Contains("♫ music star", said);
        Assert.True(Hero.IsProtected);
        var sprite = Hero.GetComponent<tk2dSprite>();
        Color color = sprite.color;
        Play("wait 0.1");
        Assert.NotEqual(color, sprite.color);
        Assert.Contains("♫ music play", Play("let Right", "wait 14"));
        Assert.False(Hero.IsProtected);
    }

    [Fact]
    public void G8_BigFireHeroShootsFireballsThatKillAndExpire()
    {
        GameSharedPref.SetBodyMario(MarioBodyEnum.BigFire);
        Level(7);
        Assert.Contains("♪ smb_fireball", Play("tap Fire"));
        Assert.Contains("♪ smb_kick", Play("wait 1"));
        Assert.True(Find<EnemyMushRoom>().IsDeath);
        Play("tap Fire", "wait 1.3");
        Assert.NotNull(Find<BulletPlayer>());
        Play("wait 0.2");
        Assert.Null(Find<BulletPlayer>());
    }

    [Fact]
    public void G9_EveryTenThousandPointsGiveALifeAndTheCountStartsOver()
    {
        GameSharedPref.SetScoreLife(9800);
        Level(4);
        Assert.Contains("♪ smb_1-up", Play("tap BtnJump", "wait 1"));
        Assert.Equal(4, GameSharedPref.GetLife());
        Assert.DoesNotContain("♪ smb_1-up", Play("tap BtnJump", "wait 1"));
        Assert.Equal(4, GameSharedPref.GetLife());
        Assert.Equal(200, GameSharedPref.GetScoreLife());
    }

    [Fact]
    public void G10_CameraWakesAnEnemyAndAStompFlattensIt()
    {
        Level(9);
        var enemy = Find<EnemyMushRoom>();
        Assert.Contains("♪ smb_stomp", Play("hold Right", "tap BtnJump", "wait 0.2", "let Right", "wait 0.3"));
        Assert.True(enemy.transform.position.x < 11.2f);
        Assert.Equal("Mushroom_Death", Clip(enemy));
        Assert.Equal(100, GameUIManager.Instance.totalScore);
    }

    [Fact]
    public void G11_SmallHeroTouchingAnEnemyDiesAndLosesOneLife()
    {
        Level(11);
        Assert.Contains("♪ smb_mariodie", Play("wait 3"));
        Assert.True(Hero.IsDeath);
        Assert.Equal("Death", Clip(Hero));
        Assert.Equal(2, GameSharedPref.GetLife());
        Assert.Contains("== MapScene", Play("wait 3"));
    }

    [Fact]
    public void G12_FallingIntoAreaDeathKillsTheHero()
    {
        Level(12);
        Play("hold Right", "wait 1");
        Assert.True(Hero.IsDeath);
        Assert.Equal(2, GameSharedPref.GetLife());
    }

    [Fact]
    public void G13_DownOnAPipeHidesTheHeroThenMovesHimToTheExit()
    {
        Level(13);
        Assert.Contains("♪ smb_pipe", Play("tap Down"));
        Assert.False(Hero.GetComponent<MeshRenderer>().enabled);
        Play("wait 0.9");
        Assert.True(Hero.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(8.5f, At.x);
        Assert.Equal(1f, Camera.y);
    }

    [Fact]
    public void G14_DoorMovesTheHeroToItsExit()
    {
        Level(14);
        Play("hold Right", "wait 0.2", "let Right");
        Assert.True(At.x < 5);
    }

    [Fact]
    public void G15_VinesTakeTheHeroUpAndDownVinesBringTheCameraBack()
    {
        Level(15);
        Play("tap BtnJump", "wait 0.8");
        Assert.NotNull(GameObject.FindGameObjectWithTag("Gate"));
        Play("hold Right", "wait 0.25", "let Right", "tap BtnJump", "wait 1.1");
        Assert.Equal(8.5f, At.x);
        Assert.Equal(8f, Camera.y);
        Play("wait 1.5");
        Assert.Equal(5f, Camera.y);
    }

    [Fact]
    public void G16_LeverRemovesTheBridgesOneEachTenthOfASecond()
    {
        Level(16);
        Play("hold Right", "wait 0.15");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bridge").Length);
        Play("wait 0.1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Bridge"));
        Play("wait 0.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bridge"));
    }

    [Fact]
    public void G17_HeroStandingOnAMovingPlatformRidesIt()
    {
        Level(17);
        Play("wait 1");
        Assert.InRange(At.x, 3.5f, 4.5f);
    }

    [Fact]
    public void G18_OneWayDropFallsUnderTheHeroAndComesBack()
    {
        Level(18);
        var drop = Find<OneWayDrop>().transform;
        float y = drop.position.y;
        Play("wait 0.6");
        Assert.True(drop.position.y < y - 0.5f);
        Play("wait 3");
        Assert.Equal(y, drop.position.y);
    }

    [Fact]
    public void G19_SpringThrowsTheHeroHigh()
    {
        Level(19);
        Play("wait 0.9");
        Assert.True(At.y > 5);
    }

    [Fact]
    public void G20_RebornPutsANewHeroAboveTheCheckPointWithTheCamera()
    {
        Level(20);
        var first = Hero;
        Play("hold Right", "wait 1.2", "let Right");
        Find<LevelManager>().Reborn(Find<CheckPoint>().transform.position);
        Assert.NotSame(first, Hero);
        Assert.Equal(new Vector3(4.5f, 3), At);
        Play("wait 0.1");
        Assert.Equal(4.5f, Camera.x);
    }

    [Fact]
    public void G21_FinishSlidesTheFlagThenPassesTheLevel()
    {
        Play("tap Rank");
        string said = Level(21) + Play("hold Right", "wait 0.8", "let Right");
        Assert.Contains("♪ smb_flagpole", said);
        Assert.Contains("[play games] score", said);
        Assert.Contains("♪ smb_stage_clear", Play("wait 1.5"));
        Assert.Equal(1.5f, Find<Finish>().flag.position.y, 2);
        float x = At.x;
        Play("wait 1.9");
        Assert.True(At.x > x + 2);
        Play("wait 0.2");
        // Hero == null also holds for a destroyed hero, because the Object equality operator
        // counts destroyed objects as null.
        Assert.True(Hero == null);
        Assert.Contains("== MapScene", Play("wait 3.7"));
        Assert.Equal(22, GameSharedPref.GetMaxLevel());
    }

    [Fact]
    public void G22_PauseShowsSettingsAndMenuLeaves()
    {
        Level(1);
        Assert.Contains("♪ smb_pause", Play("tap Pause"));
        Assert.NotNull(Find<PopupSettings>());
        Assert.Contains("== MenuScene", Play("tap Menu", "wait 0.1"));
    }

    [Fact]
    public void G23_ShowPopupWinSavesAndPassesThenNextAfterFireworks()
    {
        Level(1);
        GameUIManager.Instance.UpdateScore(300);
        Run.After(0, Find<GameUIManager>().ShowPopupWin);
        string said = Play("wait 0.1", "tap Next", "wait 1");
        Assert.Contains("♪ smb_victory", said);
        Assert.Contains("LevelPass", said);
        Assert.DoesNotContain("LoadingGameScene", said);
        Assert.Contains("♪ smb_firework", Play("wait 3"));
        Assert.Contains("== LoadingGameScene", Play("tap Next", "wait 0.6"));
        Assert.Equal(2, GameSharedPref.GetMaxLevel());
        Assert.Equal(300, GameSharedPref.GetScore());
    }

    [Fact]
    public void G24_ShowPopupLosePlaysTheJingleAndReplayReloads()
    {
        Level(1);
        Run.After(0, Find<GameUIManager>().ShowPopupLose);
        string said = Play("wait 0.3");
        Assert.Contains("♪ smb_lose", said);
        Assert.Contains("LevelFailed", said);
        Assert.NotNull(GameObject.Find("LoseEffect"));
        Assert.Contains("== LoadingGameScene", Play("tap Replay", "wait 0.6"));
    }

    [Fact]
    public void G25_EffectsComeFromThePoolAndGoBack()
    {
        Level(9);
        Play("hold Right", "tap BtnJump", "wait 0.2", "let Right", "wait 0.3");
        Assert.NotNull(Find<Explosion>());
        Play("wait 0.5");
        Assert.Null(Find<Explosion>());
    }

    [Fact]
    public void G26_FlipsTurnTrapsAndEnemiesOver()
    {
        Level(8);
        var enemy = Find<EnemyTurtleJump>();
        var trap = new GameObject("Trap").AddComponent<TrapsBase>();
        enemy.Flip();
        trap.FlipX();
        Assert.Equal(-1, enemy.transform.localScale.x);
        Assert.Equal(-1, trap.transform.localScale.x);
        enemy.FlipY();
        trap.FlipY();
        Assert.Equal(-1, enemy.transform.localScale.y);
        Assert.Equal(-1, trap.transform.localScale.y);
    }

    [Fact]
    public void BodyStepsSmallToBigToBigFire()
    {
        Level(22);
        Play("tap BtnJump", "wait 0.5", "hold Right", "wait 0.3", "let Right", "tap BtnJump", "wait 3");
        Assert.Null(GameObject.Find("Fire"));
        Assert.Contains("♪ smb_powerup", Play("hold Right", "wait 0.5"));
        Assert.Equal(MarioBodyEnum.Big, Body);
        float x = At.x;
        Play("wait 0.4");
        Assert.Equal(x, At.x);
        Play("wait 0.6");
        Assert.Equal(MarioBodyEnum.BigFire, Body);
        Assert.NotNull(GameObject.Find("Fire"));
        Assert.True(Hero.bigFireIcon.activeSelf);
    }

    [Fact]
    public void HitShrinksABigHeroWhoIsSafeForThreeSeconds()
    {
        GameSharedPref.SetBodyMario(MarioBodyEnum.Big);
        Level(11);
        Assert.Contains("♪ smb_powerup", Play("wait 3.5"));
        Assert.Equal(MarioBodyEnum.Small, Body);
        Assert.True(Hero.IsHurt);
        Assert.False(Hero.IsDeath);
        Play("wait 2", "hold Left", "wait 1");
        Assert.True(Hero.IsDeath);
    }

    [Fact]
    public void TurtleClosesReopensAfterThreeSecondsAndDiesWhenHitClosed()
    {
        Level(10);
        var turtle = Find<EnemyTurtle>();
        Play("hold Right", "tap BtnJump", "wait 0.6", "let Right", "wait 0.3");
        Assert.True(turtle.IsClose);
        float x = turtle.transform.position.x;
        Play("wait 3");
        Assert.False(turtle.IsClose);
        Assert.True(turtle.transform.position.x < x);
        Assert.Contains("♪ smb_kick", Play("hold Left", "tap BtnJump", "wait 0.45", "let Left", "wait 0.3"));
        Assert.True(turtle.IsDeath);
    }

    [Fact]
    public void TimeOutCostsExactlyOneLife()
    {
        Level(2);
        Play("wait 2.5");
        Assert.True(Hero.IsDeath);
        Assert.Equal(2, GameSharedPref.GetLife());
        Assert.Contains("== MapScene", Play("wait 3"));
        Assert.Equal(2, GameSharedPref.GetLife());
    }

    [Fact]
    public void PauseStopsGameTimeAndResumeRestartsIt()
    {
        Level(1);
        Assert.Contains("text Timer: 1:01", Play("tap Pause", "hold Right", "wait 2", "show"));
        Assert.Equal(3.5f, At.x);
        Play("let Right", "tap Resume", "wait 1.5");
        Assert.Contains("text Timer: 1:00", Play("show"));
    }

    [Fact]
    public void EachKillScoresOnce()
    {
        GameSharedPref.SetBodyMario(MarioBodyEnum.BigFire);
        Level(8);
        var enemies = Object.FindObjectsOfType<EnemyController>();
        Play("press Fire", "wait 3.5", "release Fire", "wait 1");
        Assert.All(enemies, e => Assert.True(e.IsDeath));
        Assert.Equal(300, GameUIManager.Instance.totalScore);
    }

    [Fact]
    public void LosingTheLastLifeIsGameOverAndResetsTheWorld()
    {
        GameSharedPref.Passlevel(4);
        Level(11, 1);
        Assert.Contains("♪ smb_gameover", Play("wait 6"));
        Assert.Equal(1, GameSharedPref.GetMaxLevel());
        Assert.Equal(3, GameSharedPref.GetLife());
        Assert.Contains("== MapScene", Play("wait 4"));
    }
}
