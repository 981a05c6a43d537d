// The rules the gameplay jobs rest on (blocks G5, star G7, enemies G10, AreaDeath G12), on the
// small levels in tests/scenes (Level23 onward; the star ones reuse Level1 and Level11).
using System.Collections.Generic;
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test loads one small level through Level, drives it with host input lines or direct calls,
/// then checks the sounds printed during those lines and the state of the objects found afterwards;
/// World's constructor clears saved prefs, so body, lives and score never leak between tests.
/// </summary>
public class RuleTests : World
{
    static int Score { get { return GameUIManager.Instance.totalScore; } }

    /// <summary>
    /// Writes the body to the saved prefs, so callers run it before Level for the hero of the
    /// loaded scene to start big.
    /// </summary>
    static void Big() { GameSharedPref.SetBodyMario(MarioBodyEnum.Big); }

    [Theory]
    [InlineData(true, "♪ smb_breakblock")]
    [InlineData(false, "♪ smb_bump")]
    public void BrickBreakBreaksUnderABigHeroAndOnlyBumpsUnderASmallOne(bool big, string sound)
    {
        if (big) Big();
        Level(23);
        // Play returns only what was printed during its own lines, so the sound must come from
        // this jump and the half second after it.
        Assert.Contains(sound, Play("tap BtnJump", "wait 0.5"));
        // A big hero leaves exactly four brick_drop sprites; a small one leaves none.
        Assert.Equal(big ? 4 : 0, Object.FindObjectsOfType<tk2dSprite>().Count(s => s.spriteName == "brick_drop"));
        // Unity's == reports a destroyed object as null, so this asserts the brick is gone for a
        // big hero and still present for a small one.
        Assert.Equal(big, Find<BrickBreak>() == null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HiddenBlockAppearsWhenHitAndItsBlockBumpsOutAPowerUp(bool big)
    {
        if (big) Big();
        Level(25);
        // The hidden block is the parent of the HiddenMBody, and it starts with both its renderer
        // and its collider off.
        var block = Find<HiddenMBody>().transform.parent;
        Assert.False(block.GetComponent<MeshRenderer>().enabled);
        Assert.False(block.GetComponent<BoxCollider2D>().enabled);
        // top keeps the highest y seen, because a single sample after the jump would miss the peak
        // of the bump.
        float y = block.position.y, top = y;
        Play("tap BtnJump");
        // Twenty steps of 0.02 s sample 0.4 s of the bump, one reading per step.
        for (int i = 0; i < 20; i++)
        {
            Play("wait 0.02");
            top = Mathf.Max(top, block.position.y);
        }
        // Precision 3 compares after rounding to three decimals: the block must rise exactly 0.15
        // and then come back to where it started.
        Assert.Equal(y + 0.15f, top, 3);
        Assert.Equal(y, block.position.y);
        Assert.True(block.GetComponent<MeshRenderer>().enabled);
        Assert.True(block.GetComponent<BoxCollider2D>().enabled);
        Play("wait 1");
        // A big hero gets MushRoomFire and a small one MushRoom; the cast to Object gives both
        // arms of the conditional a common type.
        Assert.NotNull(big ? Find<MushRoomFire>() : (Object)Find<MushRoom>());
    }

    [Fact]
    public void LifeMushroomGivesOneUpAndALife()
    {
        Level(26);
        Assert.Contains("♪ smb_1-up", Play("tap BtnJump", "wait 3.3"));
        Assert.Contains("text HudText: 1 Up", Play("show"));
        // Level starts with three saved lives, so the 1-up brings the total to four.
        Assert.Equal(4, GameSharedPref.GetLife());
    }

    [Fact]
    public void EnemyStandingOnABumpedBlockIsHurt()
    {
        Level(27);
        var enemy = Find<EnemyMushRoom>();
        Assert.Contains("♪ smb_kick", Play("tap BtnJump", "wait 0.5"));
        Assert.True(enemy.IsDeath);
    }

    [Fact]
    public void OneJumpBumpsOnlyTheFirstBlockTheHeadMeets()
    {
        Level(28);
        // Jump first, then move right 0.18 s later while airborne; passing x 4.1 with one coin
        // shows the jump bumped only one of the blocks overhead.
        Play("press BtnJump", "wait 0.18", "hold Right", "wait 0.3", "release BtnJump", "let Right");
        Assert.True(Hero.transform.position.x > 4.1f);
        Assert.Equal(1, GameUIManager.Instance.totalCoin);
    }

    [Fact]
    public void StarProtectedHeroKillsTheEnemiesHeTouches()
    {
        Level(11);
        // EatStar is called directly, so the star starts without a pickup.
        Hero.EatStar();
        Assert.Contains("♪ smb_kick", Play("wait 3"));
        Assert.All(Object.FindObjectsOfType<EnemyMushRoom>(), e => Assert.True(e.IsDeath));
        Assert.False(Hero.IsDeath);
        // The hero stays alive and small, so touching enemies neither killed him nor shrank him.
        Assert.Equal(MarioBodyEnum.Small, Hero.GetPlayerController2D.GetMarioBody);
    }

    [Fact]
    public void StarBlinkAlternatesColoursAndEndsOnTheCurrentColour()
    {
        Level(1);
        var sprite = Hero.GetComponent<tk2dSprite>();
        Hero.EatStar();
        var seen = Colors(sprite);
        Assert.Contains(Hero.colorStar, seen);
        Assert.Contains(Hero.colorCurrent, seen);
        // Fourteen seconds after the star, protection is over and every sampled colour is back to
        // colorCurrent.
        Play("wait 14");
        Assert.False(Hero.IsProtected);
        Assert.All(Colors(sprite), c => Assert.Equal(Hero.colorCurrent, c));
    }

    /// <summary>
    /// Advances the game 0.1 s before each of four reads, 0.4 s in all, and returns the colours in
    /// order.
    /// </summary>
    List<Color> Colors(tk2dSprite sprite)
    {
        return Enumerable.Range(0, 4).Select(i => { Play("wait 0.1"); return sprite.color; }).ToList();
    }

    [Fact]
    public void SecondStarRestartsTheFourteenSeconds()
    {
        Level(1);
        Hero.EatStar();
        // The second star comes 10 s in; protection then lasts until about 13.9 to 14.1 s after
        // it, 24 s after the first star, so the timer restarts rather than adds.
        Play("wait 10");
        Hero.EatStar();
        Play("wait 13.9");
        Assert.True(Hero.IsProtected);
        Play("wait 0.2");
        Assert.False(Hero.IsProtected);
    }

    [Fact]
    public void BigFireBodyShowsItsIconAndTheFireButton()
    {
        GameSharedPref.SetBodyMario(MarioBodyEnum.BigFire);
        Level(1);
        Assert.True(Hero.bigFireIcon.activeSelf);
        Assert.NotNull(GameObject.Find("Fire"));
    }

    [Theory]
    [InlineData(DirectionEnum.Right)]
    [InlineData(DirectionEnum.Left)]
    public void GunFiresFromTheTipOnItsSide(DirectionEnum side)
    {
        Level(29);
        var gun = Find<EnemyGun>();
        // The side is set after the level loads and before the first shot, which has to happen
        // within 2.05 s.
        gun.directionBullet = side;
        Play("wait 2.05");
        var tip = side == DirectionEnum.Right ? gun.gunTipRight : gun.gunTipLeft;
        // At least one bullet must lie within 0.2 on x of the tip for that side.
        Assert.Contains(Object.FindObjectsOfType<EnemyGunBullet>(), b => Mathf.Abs(b.transform.position.x - tip.position.x) < 0.2f);
    }

    [Fact]
    public void GunBulletCanBeStomped()
    {
        Level(29);
        var bullet = Find<EnemyGunBullet>();
        Assert.Contains("♪ smb_kick", Play("wait 2"));
        Assert.True(bullet.IsDeath);
        // The stomp is the only scoring event here, worth 100.
        Assert.Equal(100, Score);
    }

    [Fact]
    public void BatDropsAHedgehogThatFallsToTheGround()
    {
        Level(30);
        // The boss is switched off so that only the bat acts; the hedgehog must end at y 1, give
        // or take 0.05.
        Find<EnemyBoss>().gameObject.SetActive(false);
        Play("wait 3.3");
        Assert.Equal(1, Find<EnemyHedgehog>().transform.position.y, 0.05f);
    }

    [Fact]
    public void BossShotHitsASmallHero()
    {
        Level(30);
        // The bat is switched off so that the death sound can only come from the boss's shot.
        Find<EnemyBat>().gameObject.SetActive(false);
        Assert.Contains("♪ smb_mariodie", Play("wait 5"));
    }

    [Fact]
    public void TreePausesWhileTheHeroStandsOverIt()
    {
        Level(24);
        // The hero is placed over the tree; its body must not move while he stays there, then rise
        // more than 0.9 once he walks off to the right.
        Hero.transform.position = new Vector3(4.25f, 1);
        var body = Find<EnemyTree>().body;
        float y = body.position.y;
        Play("wait 2.5");
        Assert.Equal(y, body.position.y);
        Play("hold Right", "wait 2.5");
        Assert.True(body.position.y > y + 0.9f);
    }

    [Fact]
    public void JumpingTurtleSurvivesOneStompAndDiesOnTheSecond()
    {
        Level(31);
        var turtle = Find<EnemyTurtleJump>();
        Play("wait 0.3");
        // The first stomp lands within 0.3 s and leaves one HP; the second, within the next
        // second, kills.
        Assert.Equal(1, turtle.HP);
        Assert.False(turtle.IsDeath);
        Assert.Contains("♪ smb_kick", Play("wait 1"));
        Assert.True(turtle.IsDeath);
    }

    [Fact]
    public void AreaDeathKillsAnEnemyWithoutScoreAndPoolsAnItem()
    {
        Level(32);
        var enemy = Find<EnemyMushRoom>();
        var turtle = Find<EnemyTurtleJump>();
        Play("tap BtnJump", "wait 1.5");
        // The mushroom is captured while still active, because FindObjectOfType skips inactive
        // objects and would no longer find it once pooled.
        var mushroom = Find<MushRoom>();
        Play("wait 2");
        Assert.True(enemy.IsDeath && turtle.IsDeath);
        Assert.Equal(0, Score);
        // Unity's == is used on purpose: the mushroom must still exist, only deactivated, not
        // destroyed.
        Assert.True(mushroom != null);
        Assert.False(mushroom.gameObject.activeSelf);
    }
}
