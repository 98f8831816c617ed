/*
 * Plays the Lv1 scene through text commands sent to the host and checks positions, velocities, HP,
 * saved coins and panel text. Each test starts the scene fresh, sometimes seeding the revive coin
 * count first. Panels open as clones under Canvas/Change, so a child count of zero there means no
 * panel is open. Die repeats the death sequence, which the death test shows ends with
 * DiePanel(Clone) open.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class Lv1Tests : Play
{
    /// <summary>
    /// Path prefixes joined to object names to build both command arguments and Find paths.
    /// </summary>
    private const string Ops = "Canvas/Unchanged/OperatPanel/", Change = "Canvas/Change/";

    /// <summary>
    /// Three spider hits bring HP to 0, as the death test asserts. The OnEndDie event plus two
    /// seconds is exactly when DiePanel(Clone) first appears, so every caller can click its
    /// ReviveBtn next.
    /// </summary>
    private void Die()
    {
        Do("hit Spider Player", "hit Spider Player", "hit Spider Player", "event Player OnEndDie", "wait 2");
    }

    [Fact]
    public void ButtonsWalkJumpTwiceAndShoot()
    {
        Start("Lv1");
        // Holding left for one second leaves the player at x -2.08; half a second of right then
        // brings it to -1.
        Do("down " + Ops + "LeftBtn", "wait 1", "up " + Ops + "LeftBtn", "wait 1");
        Assert.Equal(-2.08f, At("Player").x, 3);
        Do("down " + Ops + "RightBtn", "wait 0.5", "up " + Ops + "RightBtn");
        Assert.Equal(-1, At("Player").x, 3);
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        // Three jump presses give an upward velocity of 30. Velocity is then zeroed by hand so the
        // assertion after the fourth press shows that the extra press adds nothing.
        Do("down " + Ops + "JumpBtn", "down " + Ops + "JumpBtn", "down " + Ops + "JumpBtn");
        Assert.Equal(30, body.velocity.y);
        body.velocity = Vector2.zero;
        Do("down " + Ops + "JumpBtn");
        Assert.Equal(0, body.velocity.y);
        Do("down " + Ops + "AttackBtn");
        // The attack spawns a bullet at x -0.4 that moves right at 3.
        Assert.Equal(-0.4f, At("Bullet(Clone)").x, 3);
        Assert.Equal(3, Get<Rigidbody2D>("Bullet(Clone)").velocity.x);
    }

    [Fact]
    public void CheckpointsAndDoorsSetTheReviveIndexAndLayer()
    {
        Start("Lv1");
        // Entering checkpoint 2 sets ReviveIndex to 2. Door1 then moves the camera to y -20 and
        // the player to y -22.3, and leaves only Layer1 active. Door2 moves the camera to y -40
        // and activates Layer2.
        Do("enter RevivePoints/2 Player");
        Assert.Equal(2, Lv1Control.Instance.ReviveIndex);
        Do("hit Door1 Player");
        Assert.Equal(new Vector3(0, -20, -10), At("MainCamera"));
        Assert.Equal(new Vector3(0, -22.3f), At("Player"));
        Assert.True(Find("View/Layer1").activeSelf && !Find("View/Layer0").activeSelf && !Find("View/Layer2").activeSelf);
        Do("hit Door2 Player");
        Assert.Equal(-40, At("MainCamera").y);
        Assert.True(Find("View/Layer2").activeSelf && !Find("View/Layer1").activeSelf);
    }

    [Fact]
    public void DeathOpensTheDiePanelTwoSecondsAfterTheAnimation()
    {
        Start("Lv1");
        // Right is held for a second after HP reaches 0, yet the player stays at x 0, so a dead
        // player does not walk.
        Do("hit Spider Player", "hit Spider Player", "hit Spider Player", "down " + Ops + "RightBtn", "wait 1");
        Assert.Equal(0, HP());
        Assert.Equal(0, At("Player").x);
        // After 1.9 seconds there is still no panel, and after 0.1 more there is, which pins the
        // delay at two seconds from OnEndDie.
        Do("event Player OnEndDie", "wait 1.9");
        Assert.Null(Find(Change + "DiePanel(Clone)"));
        Do("wait 0.1");
        Assert.NotNull(Find(Change + "DiePanel(Clone)"));
    }

    [Fact]
    public void ReviveConfirmedPutsThePlayerOnTheLayersCheckpoint()
    {
        // Starts with 2 coins, which the panel text reports. The No button on either confirmation
        // panel returns to the die panel, which is why ReviveBtn is clicked again before each
        // retry.
        Start("Lv1", 2);
        Do("hit Door1 Player", "enter RevivePoints/4 Player");
        Die();
        Do("click " + Change + "DiePanel(Clone)/ReviveBtn");
        Assert.Equal("You have 2 ReviveCoins now ,Revive？", TextOf(Change + "RevivePanel(Clone)/CoinsImage/NumberText"));
        Do("click " + Change + "RevivePanel(Clone)/NoButton", "click " + Change + "DiePanel(Clone)/ReviveBtn", "click " + Change + "RevivePanel(Clone)/YesButton");
        Do("click " + Change + "Re_YesPanel(Clone)/NoButton", "click " + Change + "DiePanel(Clone)/ReviveBtn", "click " + Change + "RevivePanel(Clone)/YesButton");
        Do("click " + Change + "Re_YesPanel(Clone)/YesButton");
        // A confirmed revive puts the player on checkpoint 4 with HP 3, full opacity and a solid
        // collider. It spends one coin (2 to 1) and closes every panel.
        Assert.Equal(At("RevivePoints/4"), At("Player"));
        Assert.Equal(3, HP());
        Assert.Equal(1, Get<SpriteRenderer>("Player").color.a);
        Assert.False(Get<PolygonCollider2D>("Player").isTrigger);
        Assert.Equal("x 1", TextOf("Canvas/Unchanged/CoinText"));
        Assert.Equal(0, Find("Canvas/Change").transform.childCount);
        // With the index reset to 0, the next revive still lands on RevivePoints/3, a point chosen
        // from the Door1 layer and not from the index.
        Lv1Control.Instance.ReviveIndex = 0;
        Die();
        Do("click " + Change + "DiePanel(Clone)/ReviveBtn", "click " + Change + "RevivePanel(Clone)/YesButton", "click " + Change + "Re_YesPanel(Clone)/YesButton");
        Assert.Equal(At("RevivePoints/3"), At("Player"));
        // The third death finds 0 coins, so NomoneyPanel opens, and its NO button leaves the die
        // panel in place.
        Die();
        Do("click " + Change + "DiePanel(Clone)/ReviveBtn", "click " + Change + "NomoneyPanel(Clone)/NOButton");
        Assert.NotNull(Find(Change + "DiePanel(Clone)"));
    }

    [Fact]
    public void StorePanelBuysAndFromNoMoneyCancelReturnsToTheDiePanel()
    {
        Start("Lv1", 0);
        Do("click Canvas/Unchanged/BuyBtn");
        Assert.Equal(1, Find("Canvas/Change").transform.childCount);
        // Makes the next purchase succeed, so 0 coins become 10. The later purchase has no such
        // call and reports failure.
        UnityPurchasing.PayNextPurchase();
        Do("click " + Change + "BuyOC(Clone)/Buybtn", "wait 0.5");
        Assert.Equal("Purchase succeeded", TextOf(Change + "BuyOC(Clone)/WaitPanel/Text"));
        Assert.Equal("x 10", TextOf("Canvas/Unchanged/CoinText"));
        Do("click " + Change + "BuyOC(Clone)/Cancelbtn");
        Assert.Equal(0, Find("Canvas/Change").transform.childCount);
        // Coins are reset to 0 so that reviving leads to NomoneyPanel and from there to the store.
        PlayerPrefs.SetInt("ReviveCoin", 0);
        Die();
        Do("click " + Change + "DiePanel(Clone)/ReviveBtn", "click " + Change + "NomoneyPanel(Clone)/YesButton", "click " + Change + "BuyOC(Clone)/Buybtn", "wait 0.5");
        Assert.Equal("Purchase failed", TextOf(Change + "BuyOC(Clone)/WaitPanel/Text"));
        Do("click " + Change + "BuyOC(Clone)/Cancelbtn");
        // Cancelling the store opened from NomoneyPanel closes only the store and returns to the
        // die panel.
        Assert.Null(Find(Change + "BuyOC(Clone)"));
        Assert.NotNull(Find(Change + "DiePanel(Clone)"));
    }

    [Fact]
    public void KeysZeroTheCoinsAndFlashTheRaindrop()
    {
        Start("Lv1", 5);
        // Together, the two keys zero the saved coins, drop the player's opacity to 0.75 and log
        // the beAttack sound.
        Do("key 0", "key P");
        Assert.Equal(0, PlayerPrefs.GetInt("ReviveCoin"));
        Assert.Equal(0.75f, Get<SpriteRenderer>("Player").color.a, 3);
        Assert.Contains("sound: beAttack", log.ToString());
    }

    [Fact]
    public void SpiderPatrolsChasesWalksHomeAndHurts()
    {
        Start("Lv1");
        // The spider is near x 13.8 after 3 seconds and near 15 after 9. A chase triggered by
        // entering and leaving its range leaves it near 15.5.
        Do("wait 3");
        Assert.Equal(13.8f, At("Spider").x, 1);
        Do("wait 6");
        Assert.Equal(15, At("Spider").x, 1);
        MoveTo("Player", 20, -2.3f);
        Do("enter Spider Player", "wait 1", "exit Spider Player", "wait 1");
        Assert.Equal(15.5f, At("Spider").x, 1);
        // A hit neither moves the spider nor spares the player, whose HP drops from 3 to 2.
        Do("hit Spider Player", "wait 1");
        Assert.Equal(15.5f, At("Spider").x, 1);
        Assert.Equal(2, HP());
    }
}
