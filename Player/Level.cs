/*
 * Builds the "TestLv3" scene and registers the prefab factories that scenes and scripts load by
 * path. The building helpers Go, Add, Body, Collider, Art and Sound come from Scenes. Register
 * runs RegisterPrefabs before any scene can load, so the Resources.Load calls and the boss
 * instantiated in TestLv3 find their templates. Fields on each script are wired by hand here, the
 * way an inspector would set them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene "TestLv3" and the prefabs that the scripts load.
/// </summary>
public static partial class Scenes
{
    private static void TestLv3()
    {
        // The camera sits just above the player's y of -26.
        MainCamera(0, -24);
        UIController ui = Canvas(out Transform operat);
        // operat.parent is "Unchanged", child 0 of the canvas, so the buy button and background
        // sit beside the operate panel.
        ui.buyBtn = Add<Button>("BuyBtn", operat.parent);
        Image background = Add<Image>("Background", operat.parent);

        GameObject player = Body("Player", 0, -26, "Player");
        player.AddComponent<PlayerHealth>().fillHP = 3;
        TearPlayerOC tear = player.AddComponent<TearPlayerOC>();
        Go("LeftMuzzle", player.transform, -0.6f, 0);
        Go("RightMuzzle", player.transform, 0.6f, 0);
        Go("Vapour", player.transform).SetActive(false);
        // This path is registered by Bullet in RegisterPrefabs.
        tear.bulletPrefab = Resources.Load<GameObject>("Prefabs/Bullet");
        // This is the solid PolygonCollider2D that Body added.
        tear.polygonCollider = player.GetComponent<PolygonCollider2D>();
        tear.leftSprite = Art("left");
        tear.rightSprite = Art("right");
        tear.attackLeftSprite = Art("attackLeft");
        tear.attackRightSprite = Art("attackRight");
        tear.jumpSound = Sound("jump");
        tear.beAttackSound = Sound("beAttack");
        tear.attackSound = Sound("attack");

        LeftButton left = Add<LeftButton>("LeftBtn", operat);
        // The chained assignment gives the Image and the common field the same sprite.
        left.gameObject.AddComponent<Image>().sprite = left.common = Art("leftCommon");
        left.lookother = Art("leftLookOther");
        RightButton right = Add<RightButton>("RightBtn", operat);
        right.gameObject.AddComponent<Image>().sprite = right.common = Art("rightCommon");
        right.lookother = Art("rightLookOther");
        Add<JumpButton>("JumpBtn", operat);
        Add<AttackButton>("AttackBtn", operat);

        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.gameObject.AddComponent<AudioSource>();
        audio.clips = new[] { Sound("level1") };
        DnamicCreator dnamic = Add<DnamicCreator>("DnamicCreator");
        dnamic.playerPos = player.transform;
        dnamic.lvGos = Go("LvGos").transform;
        LvController lv = Add<LvController>("LvController");
        lv.playerOC = tear;
        lv.dnamic = dnamic;
        lv.bgImg = background;
        lv.bgmImgs = new[] { Art("background1") };
        lv.audioManager = audio;

        Collider<BoxCollider2D>(Go("Ground", null, 0, -27, "Land"), true);
        Transform grid = Go("Grid").transform;
        foreach (string name in new[] { "InteractionGround1", "InteractionGround2", "InteractPlank1" })
        {
            // childCount grows on each pass, so the pieces land at x 20, 60 and 100.
            GameObject piece = Go(name, grid, 20 + grid.childCount * 40, -26);
            piece.AddComponent<InteractionGround>().Animator = piece.AddComponent<Animator>();
            Collider<BoxCollider2D>(piece, true);
        }
        Transform doors = Go("Doors").transform;
        Transform talks = Go("Talks").transform;
        for (int id = 1; id <= 2; id++)
        {
            // Doors "1" and "2" go to x 30 and 60, and talks "1" and "2" to x 5 and 55. The names
            // repeat under different parents, so Host paths must include the parent, as in
            // "Doors/1".
            Collider<BoxCollider2D>(Add<Door>(id.ToString(), doors, 30 * id, -26).gameObject, true);
            Collider<BoxCollider2D>(Add<Interaction>(id.ToString(), talks, 5 + 50 * (id - 1), -26).gameObject, true);
        }

        DorpC dorp = Add<DorpC>("DorpC", null, 60, -30);
        // Unlike its neighbours, DorpC's box is solid, not a trigger.
        Collider<BoxCollider2D>(dorp.gameObject, false);
        dorp.droper = Go("Droper", dorp.transform).transform;
        dorp.ci = Go("Ci", dorp.transform).transform;
        Drog drog = Add<Drog>("Drog", null, 70, -28);
        Collider<BoxCollider2D>(drog.gameObject, true);
        drog.Player = player.transform;
        drog.My = drog.transform;
        Collider<BoxCollider2D>(Add<PlankC>("PlankC", null, 80, -27).gameObject, false);
        LifeGoodPC life = Add<LifeGoodPC>("LifeGoodPC", null, 138, -85);
        Collider<BoxCollider2D>(life.gameObject, true);
        life.Life = life.gameObject;
        Position position = Add<Position>("Position");
        // Points step 5 apart along y -80, from x 100 for A to x 120 for F.
        position.A = Go("A", position.transform, 100, -80).transform;
        position.B = Go("B", position.transform, 105, -80).transform;
        position.D = Go("D", position.transform, 110, -80).transform;
        position.E = Go("E", position.transform, 115, -80).transform;
        position.F = Go("F", position.transform, 120, -80).transform;
        // Built with Go rather than Body, so the saber has no sprite or rigid body of its own.
        GameObject saber = Go("SaberPC", null, 117, -87, "Enemy");
        SaberPC saberPC = saber.AddComponent<SaberPC>();
        saberPC.My = saber.transform;
        saberPC.Play = player.transform;
        saberPC.AttackAll = saber.AddComponent<Animator>();
        // The trigger box goes to my. The polygon added next is solid.
        saberPC.my = Collider<BoxCollider2D>(saber, true);
        Collider<PolygonCollider2D>(saber, false);
        saber.AddComponent<RoleHealth>().fillHP = 10;

        // The copy is placed at (200, -26) and renamed, so its path differs from the template's.
        // The copy is switched to Big, over the Small that the factory sets.
        GameObject boss = Object.Instantiate(Resources.Load<GameObject>(Definer.Prefab_Monster_BossSpider), new Vector3(200, -26), Quaternion.identity);
        boss.name = "BigBossSpider";
        boss.GetComponent<BossSpiderC>().sizeType = BossSpiderC.SizeType.Big;
    }

    private static GameObject Bullet(string name)
    {
        // The factory builds the template under "Prefabs/" plus the name. The GameObject handed
        // back is kept by RegisterPrefabs for the spiders' projectile fields.
        return Engine.Prefab("Prefabs/" + name, () =>
        {
            GameObject bullet = Go(name);
            bullet.AddComponent<Rigidbody2D>();
            Collider<CircleCollider2D>(bullet, true);
            bullet.AddComponent<Bullet>();
            return bullet;
        });
    }

    /// <summary>
    /// A monster's body with its hit points; range is its trigger (sight, sound or reach).
    /// </summary>
    private static GameObject Monster(string name, float hp, Transform parent = null)
    {
        // Body adds a solid polygon at the origin, and the trigger circle comes on top. Callers
        // that need another spot move the monster afterwards.
        GameObject monster = Body(name, 0, 0, "Enemy", parent);
        Collider<CircleCollider2D>(monster, true);
        monster.AddComponent<RoleHealth>().fillHP = hp;
        return monster;
    }

    private static void RegisterPrefabs()
    {
        Bullet("Bullet");
        GameObject gossamer = Bullet("Gossamer"), cobweb = Bullet("Cobweb");
        foreach (string good in new[] { Definer.Prefab_Good_Key, Definer.Prefab_Good_Shield, Definer.Prefab_Good_Life, Definer.Prefab_Good_ReviveCoin })
        {
            // Each pass captures its own good, so every factory names its object from its own
            // path. Cutting off "Prefabs/".Length characters turns a path like "Prefabs/Key" into
            // "Key".
            Engine.Prefab(good, () =>
            {
                GameObject go = Go(good.Substring("Prefabs/".Length));
                Collider<CircleCollider2D>(go, true);
                go.AddComponent<GoodPC>();
                return go;
            });
        }
        // The shield's circle is solid, unlike the goods' trigger circles.
        Engine.Prefab(Definer.Prefab_Shield, () => Collider<CircleCollider2D>(Add<ShieldPC>("Shield").gameObject, false).gameObject);
        Engine.Prefab(Definer.Prefab_StoryPanel, () =>
        {
            GameObject panel = Go("StoryPanel");
            Add<Text>("Text", panel.transform);
            panel.AddComponent<StoryPanelC>().Button = Add<Button>("Close", panel.transform);
            return panel;
        });

        Engine.Prefab(Definer.Prefab_Monster_SmallSpider, () =>
        {
            GameObject spider = Monster("SmallSpider", 2);
            SmallSpiderOC script = spider.AddComponent<SmallSpiderOC>();
            script.dieSound = Sound("spiderDie");
            script.beAttackSound = Sound("spiderHit");
            return spider;
        });
        foreach (GhostC.StartDir dir in new[] { GhostC.StartDir.Left, GhostC.StartDir.Right })
        {
            string path = dir == GhostC.StartDir.Left ? Definer.Prefab_Monster_Ghost_Left : Definer.Prefab_Monster_Ghost_Right;
            Engine.Prefab(path, () =>
            {
                // Ghosts are tagged Untagged, not Enemy like the Monster bodies.
                GameObject ghost = Body(path.Substring("Prefabs/".Length), 0, 0, "Untagged");
                Collider<CircleCollider2D>(ghost, true);
                GhostC script = ghost.AddComponent<GhostC>();
                script.dir = dir;
                script.ghostSound = Sound("ghost");
                return ghost;
            });
        }
        Engine.Prefab(Definer.Prefab_Monster_AnglingSpider, () =>
        {
            // The root is the animated thread and the spider is its child. The factory returns the
            // thread, so instances carry the spider inside.
            GameObject thread = Go("anglingSpider");
            thread.AddComponent<Animator>();
            GameObject spider = Monster("Spider", 2, thread.transform);
            AnglingSpiderC script = spider.AddComponent<AnglingSpiderC>();
            // The first CircleCollider2D is the trigger that Monster added.
            script.circleCollider = spider.GetComponent<CircleCollider2D>();
            script.gossamerPrefab = gossamer;
            script.beAttackSound = Sound("anglingHit");
            return thread;
        });
        Engine.Prefab(Definer.Prefab_Monster_BossSpider, () =>
        {
            GameObject boss = Monster("BossSpider", 5);
            BossSpiderC script = boss.AddComponent<BossSpiderC>();
            // Small by default. TestLv3 switches its copy to Big.
            script.sizeType = BossSpiderC.SizeType.Small;
            script.pos = Go("pos", boss.transform, -1, 0).transform;
            script.cobwebPrefab = cobweb;
            script.cloudSound = Sound("bossRoar");
            script.beAttackSound = Sound("bossHit");
            script.dieSound = Sound("bossDie");
            return boss;
        });

        Engine.Prefab(Definer.Prefab_DeadPanel, () =>
        {
            DeadPanelPC panel = Add<DeadPanelPC>("DeadPanel");
            panel.menu = Add<Button>("Menu", panel.transform);
            panel.replayBtn = Add<Button>("Replay", panel.transform);
            panel.reviveBtn = Add<Button>("Revive", panel.transform);
            return panel.gameObject;
        });
        Engine.Prefab(Definer.Prefab_RevivePanel, () =>
        {
            RevivePanelPC panel = Add<RevivePanelPC>("RevivePanel");
            panel.description = Add<Text>("Description", panel.transform);
            panel.yesBtn = Add<Button>("Yes", panel.transform);
            panel.noBtn = Add<Button>("No", panel.transform);
            return panel.gameObject;
        });
        Engine.Prefab(Definer.Prefab_NoCoinPanel, () =>
        {
            NoCoinPanelPC panel = Add<NoCoinPanelPC>("NoCoinPanel");
            panel.yesBtn = Add<Button>("Yes", panel.transform);
            panel.noBtn = Add<Button>("No", panel.transform);
            return panel.gameObject;
        });
        Engine.Prefab(Definer.Prefab_BuyOC, () =>
        {
            BuyOC buy = Add<BuyOC>("BuyOC");
            buy.titleText = Add<Text>("Title", buy.transform);
            buy.desText = Add<Text>("Description", buy.transform);
            buy.numText = Add<Text>("Num", buy.transform);
            buy.priceText = Add<Text>("Price", buy.transform);
            buy.buyBtn = Add<Button>("Buybtn", buy.transform);
            buy.cancelBtn = Add<Button>("Cancelbtn", buy.transform);
            buy.waitPanel = Go("WaitPanel", buy.transform);
            // The wait text sits inside WaitPanel, not directly under BuyOC.
            buy.waitPanelText = Add<Text>("Text", buy.waitPanel.transform);
            return buy.gameObject;
        });
        Engine.Prefab(Definer.Prefab_WinPanel, () =>
        {
            GameObject panel = Go("WinPanel");
            // The win panel carries two scripts, each with its own button.
            panel.AddComponent<Return>().ReturnPlay = Add<Button>("Return", panel.transform);
            panel.AddComponent<ReturnHome>().ReturnButton = Add<Button>("Home", panel.transform);
            return panel;
        });
    }
}
