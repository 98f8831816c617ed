/*
 * Runs the third test level to check enemy patrols, chases, attacks and timers, player damage and
 * death, and the death, revive, store and win panels. Each test starts the scene, places the
 * player, issues scripted steps through Do, and asserts on positions, health, animator parameters,
 * printed log lines and the panels under Canvas/Change. Timing checks bracket an event between two
 * waits, such as 2.9 and 3.1 seconds, which pins when it happens. The second argument to Start is
 * the starting revive coin count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class FightTests : Play
{
    private const string Spider = "LvGos/SmallSpider(Clone)", Change = "Canvas/Change/";

    /// <summary>
    /// Three damage takes a full-health player (3 HP, as Replay restores) to zero, and the
    /// two-second wait covers the fade, after which the dead panel exists.
    /// </summary>
    private void Die(float x = 0)
    {
        MoveTo("Player", x, -26);
        Get<IHealth>("Player").TakeAttack(3);
        Do("wait 2");
    }

    [Fact]
    public void SmallSpiderPatrolsBothWaysChasesAndWalksHome()
    {
        Start("TestLv3");
        MoveTo("Player", 3, -26);
        Do("wait 4");
        // Every later position is checked against this one, so the checks trace relative moves:
        // 1.2 further after five more seconds of patrol, 1 further after one second of chase, 0.5
        // back after one second once the player has left.
        float x = At(Spider).x;
        Assert.Equal(18.8f, x, 1);
        Do("wait 5");
        Assert.Equal(x + 1.2f, At(Spider).x, 1);
        MoveTo("Player", 25, -26);
        Do("enter " + Spider + " Player", "wait 1");
        Assert.Equal(x + 2.2f, At(Spider).x, 1);
        Do("exit " + Spider + " Player", "wait 1");
        Assert.Equal(x + 1.7f, At(Spider).x, 1);
        Do("hit " + Spider + " Player", "wait 1");
        // After a hit the spider is expected to hold still for a second while the player loses one
        // point.
        Assert.Equal(x + 1.7f, At(Spider).x, 1);
        Assert.Equal(2, HP());
    }

    [Fact]
    public void GhostPatrolsBackAndForthHurtsAndSoundsNearThePlayer()
    {
        Start("TestLv3");
        MoveTo("Player", 30, -26);
        Do("wait 0.06");
        const string ghost = "LvGos/ghost_left(Clone)";
        Do("wait 3");
        // 34 after three seconds and 40 after three more: the ghost covers 6 units in each
        // three-second stretch.
        Assert.Equal(34, At(ghost).x, 0);
        Do("wait 3");
        Assert.Equal(40, At(ghost).x, 0);
        Do("enter " + ghost + " Player", "wait 2.1", "exit " + ghost + " Player");
        // Counts the ghost sounds played while the player was inside its range; the count is
        // expected to be at least 2 and to stay the same for three seconds after the player
        // leaves.
        int sounds = log.ToString().Split("sound: ghost").Length - 1;
        Do("wait 3");
        Assert.True(sounds >= 2);
        Assert.Equal(sounds, log.ToString().Split("sound: ghost").Length - 1);
        Do("hit " + ghost + " Player");
        Assert.Equal(2, HP());
    }

    [Fact]
    public void AnglingSpiderShootsGossamerAtThePlayerInRange()
    {
        Start("TestLv3");
        MoveTo("Player", 60, -26);
        Do("wait 0.1");
        const string spider = "LvGos/anglingSpider(Clone)/Spider";
        Do("enter " + spider + " Player", "stay " + spider + " Player");
        // While the player stays in range the animator speed drops to 0, and no gossamer exists
        // yet.
        Assert.Equal(0, Get<Animator>("LvGos/anglingSpider(Clone)").speed);
        Assert.Null(Find("Gossamer(Clone)"));
        Do("wait 1.5", "stay " + spider + " Player");
        Vector2 velocity = Get<Rigidbody2D>("Gossamer(Clone)").velocity;
        // The player at x 60 is left of and below the spider, so both velocity components are
        // expected to be negative.
        Assert.True(velocity.x < 0 && velocity.y < 0);
        Do("enter Gossamer(Clone) Player", "exit " + spider + " Player");
        Assert.Equal(2, HP());
        Assert.Equal(1, Get<Animator>("LvGos/anglingSpider(Clone)").speed);
    }

    [Fact]
    public void BossSpiderTurnsActsEveryThreeSecondsFiresCobwebsAndHurts()
    {
        Start("TestLv3");
        Animator animator = Get<Animator>("BigBossSpider");
        MoveTo("Player", 210, -26);
        Do("enter BigBossSpider Player");
        // A rotation whose quaternion y is 1 is a half turn about the y axis, so the boss turns to
        // face the player.
        Assert.Equal(1, Find("BigBossSpider").transform.rotation.y, 3);
        Assert.Contains("sound: bossRoar", log.ToString());
        Assert.NotEmpty(animator.parameters);
        animator.parameters.Clear();
        // The cleared parameters stay empty up to 2.9 seconds and are set again by 3.1, which
        // places the next action at the three-second mark.
        Do("wait 2.9");
        Assert.Empty(animator.parameters);
        Do("wait 0.2");
        Assert.NotEmpty(animator.parameters);
        Do("event BigBossSpider CobwebFire", "event BigBossSpider CobwebFire");
        Assert.Equal(2, Engine.Roots.Count(r => r.name == "Cobweb(Clone)"));
        Do("hit BigBossSpider Player");
        Assert.Equal(2, HP());
        // Leaving and re-entering restarts the three-second timer, so the parameters are again
        // empty at 2.9 seconds.
        Do("wait 1.5", "exit BigBossSpider Player", "enter BigBossSpider Player");
        animator.parameters.Clear();
        Do("wait 2.9");
        Assert.Empty(animator.parameters);
    }

    [Fact]
    public void HitMonstersFlashAndDieAndBossesLeaveAKeyOrWin()
    {
        Start("TestLv3");
        MoveTo("Player", 3, -26);
        Do("wait 0.04", "key J", "enter Bullet(Clone) " + Spider);
        Assert.Equal("trigger", Get<Animator>(Spider).parameters["beAttack"]);
        Assert.Contains("sound: spiderHit", log.ToString());
        // LevelTests expects one bullet to leave this spider on 1 HP, so the first call here kills
        // it and the second lands on a dead spider; the single spiderDie line shows death runs
        // once.
        Get<IHealth>(Spider).TakeAttack(1);
        Get<IHealth>(Spider).TakeAttack(1);
        Assert.True(Get<Animator>(Spider).parameters.ContainsKey("Die"));
        Assert.Single(log.ToString().Split('\n'), l => l == "sound: spiderDie");
        Do("wait 2.02");
        Assert.Null(Find(Spider));
        // The dead spider leaves a key pickup behind.
        Do("enter KeyGood(Clone) Player");
        MoveTo("Player", 160, -26);
        Do("wait 0.04");
        Get<IHealth>("LvGos/BossSpider(Clone)").TakeAttack(5);
        Do("wait 0.02", "enter KeyGood(Clone) Player");
        // The key the small boss drops opens the first gear ground and plank.
        Assert.True(Get<Animator>("Grid/InteractionGround1").enabled && Get<Animator>("Grid/InteractPlank1").enabled);
        Get<IHealth>("BigBossSpider").TakeAttack(5);
        Do("wait 1.9");
        // The win panel appears between 1.9 and 2.1 seconds after the big boss dies.
        Assert.Null(Find(Change + "WinPanel(Clone)"));
        Do("wait 0.2");
        Assert.NotNull(Find(Change + "WinPanel(Clone)"));
    }

    [Fact]
    public void HitsDimThePlayerAndDeathFadesToTheDeadPanel()
    {
        Start("TestLv3");
        Do("hit PlankC Player", "wait 1");
        Assert.Equal(2, HP());
        // One lost point of three leaves the player at alpha 0.75.
        Assert.Equal(0.75f, Get<SpriteRenderer>("Player").color.a, 3);
        Do("hit PlankC Player", "hit PlankC Player", "down Canvas/Unchanged/OperatPanel/RightBtn", "wait 1.9");
        Assert.Equal(0, HP());
        // Pressing right after the third hit does not move the dead player from x 0.
        Assert.Equal(0, At("Player").x);
        Assert.True(Find("Player/Vapour").activeSelf);
        Assert.Null(Find(Change + "DeadPanel(Clone)"));
        Do("wait 0.1");
        Assert.Equal(0, Get<SpriteRenderer>("Player").color.a);
        Assert.NotNull(Find(Change + "DeadPanel(Clone)"));
    }

    [Fact]
    public void DeadPanelGoesHomeReplaysAndOffersReviveOrCoins()
    {
        Start("TestLv3", 1);
        Die();
        Do("click " + Change + "DeadPanel(Clone)/Revive");
        Assert.NotNull(Find(Change + "RevivePanel(Clone)"));
        // With no coins left, Revive leads to the no-coin panel, which takes the dead panel's
        // place.
        PlayerPrefs.SetInt("ReviveCoin", 0);
        Do("click " + Change + "RevivePanel(Clone)/No", "click " + Change + "DeadPanel(Clone)/Revive");
        Assert.NotNull(Find(Change + "NoCoinPanel(Clone)"));
        Assert.Null(Find(Change + "DeadPanel(Clone)"));
        Do("click " + Change + "NoCoinPanel(Clone)/No", "click " + Change + "DeadPanel(Clone)/Replay");
        // Replay restores full health and closes the dead panel.
        Assert.Equal(3, HP());
        Assert.Null(Find(Change + "DeadPanel(Clone)"));
        Die();
        Do("click " + Change + "DeadPanel(Clone)/Menu");
        Assert.Equal("Home", Engine.SceneName);
    }

    [Fact]
    public void ReviveSpendsACoinAtTheNearestPointBehind()
    {
        Start("TestLv3", 2);
        Die(60);
        Do("click " + Change + "DeadPanel(Clone)/Revive");
        // The revive panel shows the two coins held.
        Assert.Contains("<color=purple>2</color>", TextOf(Change + "RevivePanel(Clone)/Description"));
        Do("click " + Change + "RevivePanel(Clone)/Yes");
        // Dying at x 60 revives at (50, -26), the revive point behind the player, for one coin, so
        // the coin text drops from 2 to 1.
        Assert.Equal(new Vector3(50, -26), At("Player"));
        Assert.Equal(3, HP());
        Assert.Equal(1, Get<SpriteRenderer>("Player").color.a);
        Assert.False(Find("Player/Vapour").activeSelf);
        Assert.Equal("x 1", TextOf("Canvas/Unchanged/CoinText"));
        Assert.Equal(0, Find("Canvas/Change").transform.childCount);
        Do("down Canvas/Unchanged/OperatPanel/RightBtn", "wait 0.5");
        Assert.True(At("Player").x > 50);
    }

    [Fact]
    public void NoCoinPanelOpensTheStoreForADeath()
    {
        Start("TestLv3", 0);
        Die();
        Do("click " + Change + "DeadPanel(Clone)/Revive", "click " + Change + "NoCoinPanel(Clone)/Yes");
        // A store opened from the no-coin panel is marked OnDead, and cancelling it brings the
        // dead panel back.
        Assert.Equal(BuyOC.OpenType.OnDead, Get<BuyOC>(Change + "BuyOC(Clone)").Type);
        Do("click " + Change + "BuyOC(Clone)/Cancelbtn");
        Assert.Null(Find(Change + "BuyOC(Clone)"));
        Assert.NotNull(Find(Change + "DeadPanel(Clone)"));
    }

    [Fact]
    public void StoreAnswersUnpaidAndATestPaidPurchaseAddsTenCoins()
    {
        Start("TestLv3", 1);
        Do("click Canvas/Unchanged/BuyBtn");
        const string store = Change + "BuyOC(Clone)/";
        Assert.Equal("ReviveCoin10", TextOf(store + "Title"));
        Do("click " + store + "Buybtn");
        Assert.True(Find(store + "WaitPanel").activeSelf);
        Assert.Equal("Waiting for purchasing...", TextOf(store + "WaitPanel/Text"));
        Do("wait 0.5");
        // Without a paid purchase the store reports failure after half a second and the coin count
        // stays 1.
        Assert.Equal("Purchase failed", TextOf(store + "WaitPanel/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("ReviveCoin"));
        UnityPurchasing.PayNextPurchase();
        Do("click " + store + "Buybtn", "wait 0.5");
        Assert.Equal("Purchase succeeded", TextOf(store + "WaitPanel/Text"));
        // The paid purchase adds ten coins: 1 + 10 = 11.
        Assert.Equal("x 11", TextOf("Canvas/Unchanged/CoinText"));
        Do("wait 1", "click " + store + "Cancelbtn");
        Assert.Equal(0, Find("Canvas/Change").transform.childCount);
    }

    [Fact]
    public void WinPanelReturnsToTheLevelOrHome()
    {
        Start("TestLv3");
        UIController.Instance.ShowNewPanel(Definer.Prefab_WinPanel, ShowPanelType.Clear);
        Do("down Canvas/Unchanged/OperatPanel/RightBtn", "wait 0.5", "click " + Change + "WinPanel(Clone)/Return");
        // Return sends the player back to x 0, undoing the half-second walk right.
        Assert.Equal(0, At("Player").x);
        UIController.Instance.ShowNewPanel(Definer.Prefab_WinPanel, ShowPanelType.Clear);
        Do("wait 0.02", "click " + Change + "WinPanel(Clone)/Home");
        Assert.Equal("Home", Engine.SceneName);
    }
}
