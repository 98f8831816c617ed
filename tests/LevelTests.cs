/*
 * Checks level setup, movement, jumping, shooting, the following camera, monster spawning,
 * pickups, doors, dialogue, moving platforms and the Saber boss on the third test level. Like
 * FightTests, each test starts the scene, moves the player, issues scripted steps through Do and
 * asserts on positions, sprites, animator state, health, coin text and time scale. Several values
 * are the ones DataTests reads from the level data, such as the door positions and the single
 * heart at (48, -25).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    private const string Ops = "Canvas/Unchanged/OperatPanel/";

    [Fact]
    public void LevelOneIsSetUp()
    {
        Start("TestLv3", 7);
        // With 7 starting coins the coin text reads x 7, and the level holds four revive points,
        // as GetRevivePosConfig gives in DataTests.
        Assert.Equal(4, LvController.Instance.revivePos.Count);
        Assert.Equal("background1", Get<Image>("Canvas/Unchanged/Background").sprite.name);
        Assert.Contains("music: level1", log.ToString());
        Assert.Equal(new Vector3(17, -26), At("KeyGood(Clone)"));
        Assert.Equal(2, Engine.Roots.Count(r => r.name == "ReviveCoinGood(Clone)"));
        // Only one heart is placed; DataTests shows goods[0] has a null heart and goods[1] has one
        // at (48, -25).
        Assert.Equal(new Vector3(48, -25), Engine.Roots.Single(r => r.name == "LifeGood(Clone)").transform.position);
        Assert.Equal("x 7", TextOf("Canvas/Unchanged/CoinText"));
    }

    [Fact]
    public void ButtonsAndKeysWalkThePlayer()
    {
        Start("TestLv3");
        Do("down " + Ops + "RightBtn", "wait 1");
        // The player covers about 2 units per second of holding a button.
        Assert.Equal(2.04f, At("Player").x, 3);
        Assert.Equal("right", Get<SpriteRenderer>("Player").sprite.name);
        Assert.Equal("leftLookOther", Get<Image>(Ops + "LeftBtn").sprite.name);
        Do("down " + Ops + "LeftBtn", "wait 0.5");
        // While both buttons are held the later one wins: half a second of left takes x from 2.04
        // back to about 1.
        Assert.Equal(1, At("Player").x, 3);
        Assert.Equal("left", Get<SpriteRenderer>("Player").sprite.name);
        Do("up " + Ops + "LeftBtn", "wait 0.48");
        // Releasing left hands back to the still-held right button, which takes x back to about 2.
        Assert.Equal(2, At("Player").x, 3);
        Do("up " + Ops + "RightBtn", "wait 1");
        Assert.Equal(2, At("Player").x, 3);
        Assert.Equal("leftCommon", Get<Image>(Ops + "LeftBtn").sprite.name);
        Do("key A", "wait 1", "keyup A", "wait 1");
        // A and D move as the buttons do and stop on key up: one second left from 2 to about 0,
        // then one second right back to about 2.
        Assert.InRange(At("Player").x, -0.1f, 0.1f);
        Do("key D", "wait 1", "keyup D");
        Assert.InRange(At("Player").x, 1.9f, 2.1f);
    }

    [Fact]
    public void JumpsTwiceUntilTheGround()
    {
        Start("TestLv3");
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Do("down " + Ops + "JumpBtn");
        Assert.Equal(30, body.velocity.y);
        body.velocity = Vector2.zero;
        Do("key Space");
        Assert.Equal(30, body.velocity.y);
        body.velocity = Vector2.zero;
        Do("down " + Ops + "JumpBtn");
        // A third jump in the air is refused; touching the ground allows jumping again.
        Assert.Equal(0, body.velocity.y);
        Do("enter Ground Player", "down " + Ops + "JumpBtn");
        Assert.Equal(30, body.velocity.y);
    }

    [Fact]
    public void ShootsFromTheFacingMuzzleOncePerIntervalAndHitsEnemies()
    {
        Start("TestLv3");
        MoveTo("Player", 5, -26);
        Do("wait 0.04", "down " + Ops + "AttackBtn", "key J");
        // The bullet starts 0.6 ahead of the player at x 5 and flies at 3 per second.
        Assert.Equal(new Vector3(5.6f, -26), At("Bullet(Clone)"));
        Assert.Equal(3, Get<Rigidbody2D>("Bullet(Clone)").velocity.x);
        // Pressing the button and the key in the same step fires just one bullet.
        Assert.Single(Engine.Roots, r => r.name == "Bullet(Clone)");
        Assert.Equal("attackRight", Get<SpriteRenderer>("Player").sprite.name);
        Do("enter Bullet(Clone) Player");
        // A bullet passes through the player that fired it.
        Assert.NotNull(Find("Bullet(Clone)"));
        Do("enter Bullet(Clone) LvGos/SmallSpider(Clone)");
        Assert.Equal(1, HP("LvGos/SmallSpider(Clone)"));
        Assert.Null(Find("Bullet(Clone)"));
        // The 0.3-second wait lets the firing interval pass before the next shot; turning left
        // reverses the bullet's direction.
        Do("wait 0.3", "down " + Ops + "LeftBtn", "up " + Ops + "LeftBtn", "key J");
        Assert.Equal(-3, Get<Rigidbody2D>("Bullet(Clone)").velocity.x);
        Assert.Equal("attackLeft", Get<SpriteRenderer>("Player").sprite.name);
        Do("enter Bullet(Clone) PlankC");
        Assert.Null(Find("Bullet(Clone)"));
    }

    [Fact]
    public void CameraFollowsThePlayerWithinTheBorders()
    {
        Start("TestLv3");
        MoveTo("Player", 100, -26);
        Do("wait 2");
        Assert.Equal(100, At("MainCamera").x, 2);
        MoveTo("Player", -20, -26);
        Do("wait 3");
        // The camera stops at the left border: -11.5 plus half the view width, 16/9 × 5 ≈ 8.89,
        // gives about -2.61.
        Assert.Equal(-11.5f + 16f / 9 * 5, At("MainCamera").x, 2);
    }

    [Fact]
    public void MonstersSpawnWithinAScreenWidthAndTheRestOncePassed()
    {
        Start("TestLv3");
        Do("wait 0.1");
        // With the player at x 0 no monster is spawned yet.
        Assert.Equal(0, Find("LvGos").transform.childCount);
        MoveTo("Player", 3, -26);
        Do("wait 0.02");
        // The spider at x 20 is 17 ahead of a player at x 3, less than one view width of 2 × 5 ×
        // 16/9 ≈ 17.8.
        Assert.Equal(new Vector3(20, -26), At("LvGos/SmallSpider(Clone)"));
        MoveTo("Player", 70, -26);
        Do("wait 0.02");
        Transform spawned = Find("LvGos").transform;
        string[] names = Enumerable.Range(0, spawned.childCount).Select(i => spawned.GetChild(i).name).ToArray();
        // Moving to x 70 is expected to add these monsters in this order.
        Assert.Equal(new[] { "SmallSpider(Clone)", "ghost_left(Clone)", "anglingSpider(Clone)", "ghost_right(Clone)", "BossSpider(Clone)" }, names);
    }

    [Fact]
    public void PickupsOpenGearsAddCoinsHealAndShield()
    {
        Start("TestLv3", 25);
        Do("enter KeyGood(Clone) Player");
        Assert.True(Get<Animator>("Grid/InteractionGround2").enabled);
        // This key opens the second gear ground; in FightTests the boss's key opens the first.
        Assert.False(Get<Animator>("Grid/InteractionGround1").enabled);
        Assert.Null(Find("KeyGood(Clone)"));
        Do("enter ReviveCoinGood(Clone) Player");
        Assert.Equal("x 26", TextOf("Canvas/Unchanged/CoinText"));
        // Reloading prefs from disk and restarting the scene still shows 26 coins, so the pickup
        // saved them.
        PlayerPrefs.Load();
        Start("TestLv3");
        Assert.Equal("x 26", TextOf("Canvas/Unchanged/CoinText"));
        Do("hit PlankC Player", "wait 1", "enter LifeGood(Clone) Player");
        Assert.Equal(3, HP());
        Assert.Equal(1, Get<SpriteRenderer>("Player").color.a);
        Do("event LvController CreateShieldGood 1,-26", "enter ShieldGood(Clone) Player", "hit PlankC Player");
        Assert.NotNull(Find("Player/Shield(Clone)"));
        // The shield takes the hit while it lasts; after three seconds it is gone and a hit costs
        // a point.
        Assert.Equal(3, HP());
        Do("wait 3", "hit PlankC Player");
        Assert.Null(Find("Player/Shield(Clone)"));
        Assert.Equal(2, HP());
    }

    [Fact]
    public void DoorsMoveThePlayerAndCameraAndSwitchLevel()
    {
        Start("TestLv3");
        Do("enter Doors/1 Player");
        Assert.Equal(new Vector3(42, -26), At("Player"));
        // The player and camera land on the door 1 positions that DataTests reads.
        Assert.Equal(new Vector3(42, -20, -10), At("MainCamera"));
        Do("enter Doors/2 Player");
        Assert.Equal(new Vector3(120, -85), At("Player"));
        // The door 2 data has no camera position, so the camera keeps y -20.
        Assert.Equal(-20, At("MainCamera").y);
        LvController.Instance.currentLevel = 2;
        Do("enter Doors/1 Player");
        Assert.Equal(1, LvController.Instance.currentLevel);
        // The door-1 log line is expected twice over these three door entries.
        Assert.Equal(2, log.ToString().Split("跳转到Lv1").Length - 1);
    }

    [Fact]
    public void DialoguePausesOnceUntilClosed()
    {
        Start("TestLv3");
        Do("enter Talks/1 Player", "down " + Ops + "RightBtn", "wait 1");
        // The dialogue sets the time scale to 0, so holding right leaves the player at x 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, At("Player").x);
        Assert.Equal(JsonTalk.GetJson(1).contenttalk, TextOf("Canvas/Change/StoryPanel(Clone)/Text"));
        Do("click Canvas/Change/StoryPanel(Clone)/Close");
        Assert.Null(Find("Canvas/Change/StoryPanel(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Do("enter Talks/1 Player");
        // A second entry into the same talk trigger opens no panel.
        Assert.Null(Find("Canvas/Change/StoryPanel(Clone)"));
    }

    [Fact]
    public void PlatformsSlideAndCarryGroundsAnimateAndThePlankHurts()
    {
        Start("TestLv3");
        Do("hit DorpC Player", "wait 4");
        // Four seconds after the hit, the dropper's local y is -10 and the Ci child's local y is
        // 5.
        Assert.Equal(-10, Find("DorpC/Droper").transform.localPosition.y);
        Assert.Equal(5, Find("DorpC/Ci").transform.localPosition.y);
        Do("enter Drog Player");
        Find("Drog").transform.position += Vector3.right * 2;
        // On the platform the player becomes its child, so moving the platform 2 right moves the
        // player with it.
        Assert.Equal(2, At("Drog/Player").x, 3);
        Do("exit Drog/Player Drog", "hit PlankC Player", "enter Grid/InteractPlank1 Player");
        Assert.Equal(2, HP());
        Assert.True(Get<Animator>("Grid/InteractPlank1").enabled);
    }

    [Fact]
    public void BossRoomHeartHealsAndComesBackAtASpot()
    {
        Start("TestLv3");
        // After the heart heals the player back to 3, it hides, then reappears within 4.1 seconds
        // at one of six spots.
        Do("hit PlankC Player", "enter LifeGoodPC Player", "wait 1.9");
        Assert.Equal(3, HP());
        Assert.False(Find("LifeGoodPC").activeSelf);
        Do("wait 2.2");
        Assert.True(Find("LifeGoodPC").activeSelf);
        Assert.Contains(At("LifeGoodPC").x, new float[] { 138, 132, 126, 110, 104, 98 });
    }

    [Fact]
    public void PositionSwapsMarkersAtStart()
    {
        Start("TestLv3");
        float[] ab = { At("Position/A").x, At("Position/B").x }, def = { At("Position/D").x, At("Position/E").x, At("Position/F").x };
        // A and B are compared as a set, so either order passes.
        Assert.Equal(new float[] { 100, 105 }, ab.OrderBy(x => x));
        Assert.Equal(new float[] { 110, 115, 120 }, def.OrderBy(x => x));
        // Exactly one of D, E and F keeps its listed x, which means two of them have swapped.
        Assert.Equal(1, def.Zip(new float[] { 110, 115, 120 }, (x, y) => x == y ? 1 : 0).Sum());
    }

    [Fact]
    public void SaberAttacksEveryTenSecondsMovesFlashesAndDies()
    {
        Start("TestLv3");
        Animator animator = Get<Animator>("SaberPC");
        MoveTo("Player", 103, -87);
        Do("enter SaberPC Player");
        // Entering widens the Saber collider to 1000 and starts its first attack.
        Assert.Equal(1000, Get<BoxCollider2D>("SaberPC").size.x);
        Assert.Single(animator.parameters);
        animator.parameters.Clear();
        Do("wait 9.9");
        Assert.Empty(animator.parameters);
        // The next attack comes between 9.9 and 10.1 seconds; leaving and re-entering restarts
        // that timer.
        Do("wait 0.2");
        Assert.Single(animator.parameters);
        Do("wait 5", "exit SaberPC Player", "enter SaberPC Player");
        animator.parameters.Clear();
        Do("wait 9.9");
        Assert.Empty(animator.parameters);
        Do("event SaberPC Move");
        Assert.Equal(new Vector3(100, -87), At("SaberPC"));
        Do("key J", "enter Bullet(Clone) SaberPC");
        Assert.True(animator.parameters.ContainsKey("beAttack"));
        Get<IHealth>("SaberPC").TakeAttack(9);
        Do("wait 1.9");
        // At 1.9 seconds after the killing damage the win panel already shows while the Saber is
        // still active; it is hidden by 2.1 seconds.
        Assert.NotNull(Find("Canvas/Change/WinPanel(Clone)"));
        Assert.True(Find("SaberPC").activeSelf);
        Do("wait 0.2");
        Assert.False(Find("SaberPC").activeSelf);
    }
}
