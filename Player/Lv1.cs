/*
 * Builds the layered "Lv1" scene. The player's RainDropC is driven through PointerEvents buttons
 * on the operate panel. Lv1ViewC receives panel templates built by Panel. Lv1Control gets the
 * player, the camera and three transform groups (map layer points, views and revive points) that
 * the layer loop fills. Monster and the other helpers come from the other Scenes files.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The layered level "Lv1": three map layers with their checkpoints, doors and views.
/// </summary>
public static partial class Scenes
{
    private static void Lv1()
    {
        CameraC camera = MainCamera(0, 0);
        UIController ui = Canvas(out Transform operat);
        ui.buyBtn = Add<Button>("StoreBtn", operat.parent);
        // The store button exists but starts hidden.
        ui.buyBtn.gameObject.SetActive(false);

        GameObject player = Body("Player", 0, -2.3f, "Player");
        RoleHealth health = player.AddComponent<RoleHealth>();
        health.fillHP = 3;
        RainDropC rain = player.AddComponent<RainDropC>();
        Go("LeftMuzzle", player.transform, -0.6f, 0);
        Go("RightMuzzle", player.transform, 0.6f, 0);
        rain.bulletPrefab = Resources.Load<GameObject>("Prefabs/Bullet");
        rain.polygonCollider = player.GetComponent<PolygonCollider2D>();
        rain.jumpSound = Sound("jump");
        rain.beAttackSound = Sound("beAttack");
        rain.attackSound = Sound("attack");
        // A Host "down" on "Canvas/Unchanged/OperatPanel/LeftBtn" reaches OnLeftBtnDown through
        // this wiring.
        Pointer("LeftBtn", operat, rain.OnLeftBtnDown, rain.OnLeftBtnUp);
        Pointer("RightBtn", operat, rain.OnRightBtnDown, rain.OnRightBtnUp);
        Pointer("JumpBtn", operat, rain.OnJumpBtnDown, null);
        Pointer("AttackBtn", operat, rain.OnAttackBtnDown, null);

        Collider<BoxCollider2D>(Go("Ground", null, 0, -3.3f, "Land"), true);
        Lv1ViewC view = Add<Lv1ViewC>("Lv1ViewC");
        // Child 1 of the canvas is "Change", where panels open.
        view.ui_root = ui.transform.GetChild(1);
        view.buyBtn = Add<Button>("BuyBtn", operat.parent);
        view.coinNum = ui.coinNum;
        view.winPanel = Resources.Load<GameObject>(Definer.Prefab_WinPanel);
        view.diePanel = Panel("DiePanel", "ReviveBtn");
        view.RevivePanel = Panel("RevivePanel", "YesButton", "NoButton", "CoinsImage");
        view.Re_YesPanel = Panel("Re_YesPanel", "YesButton", "NoButton");
        view.NomoneyPanel = Panel("NomoneyPanel", "YesButton", "NOButton");

        Lv1Control control = Add<Lv1Control>("Lv1Control");
        control.player = health;
        control.cameraControl = camera;
        control.mapLayerPoint = Go("MapLayerPoints").transform;
        control.view = Go("View").transform;
        control.revivePoints = Go("RevivePoints").transform;
        for (int layer = 0; layer < 3; layer++)
        {
            if (layer > 0)
            {
                // Go sets a local position, and the world position is then set with z -10,
                // matching the camera's depth. The points are named "0" and "1" for layers 1 and
                // 2.
                Go((layer - 1).ToString(), control.mapLayerPoint, 0, -20 * layer).transform.position = new Vector3(0, -20 * layer, -10);
                // Door1 stands at y -2.3 and Door2 at y -22.3, one layer above the layer they lead
                // to.
                Collider<BoxCollider2D>(Go("Door" + layer, null, 30, -2.3f - 20 * (layer - 1), "door"), false);
            }
            Go("Layer" + layer, control.view).SetActive(layer == 0);
            // Layers 0 and 1 get three revive points and layer 2 gets two. They are numbered
            // layer*3+i: "0"–"2" at y -2.3, "3"–"5" at -22.3, and "6" and "7" at -42.3, spaced 10
            // apart in x.
            for (int i = 0; i < (layer == 2 ? 2 : 3); i++)
            {
                Collider<BoxCollider2D>(Go((layer * 3 + i).ToString(), control.revivePoints, 10 * i, -2.3f - 20 * layer, "revive"), true);
            }
        }

        GameObject spider = Monster("Spider", 2);
        // Moved after Monster, which places bodies at the origin.
        spider.transform.position = new Vector3(15, -2.3f);
        SpiderC script = spider.AddComponent<SpiderC>();
        script.dieSound = Sound("spiderDie");
        script.beAttackSound = Sound("spiderHit");
    }

    private static void Pointer(string name, Transform parent, UnityAction down, UnityAction up)
    {
        PointerEvents events = Add<PointerEvents>(name, parent);
        events.down.AddListener(down);
        // Jump and attack pass no release method, so their up event stays empty and releasing them
        // does nothing.
        if (up != null)
        {
            events.up.AddListener(up);
        }
    }

    /// <summary>
    /// A panel template with its buttons; "CoinsImage" holds the coin text NumberText.
    /// </summary>
    private static GameObject Panel(string name, params string[] buttons)
    {
        return Engine.Prefab(null, () =>
        {
            GameObject panel = Go(name);
            foreach (string button in buttons)
            {
                if (button == "CoinsImage")
                {
                    // The coin image gets a NumberText child instead of a button.
                    Add<Text>("NumberText", Add<Image>(button, panel.transform).transform);
                }
                else
                {
                    Add<Button>(button, panel.transform);
                }
            }
            return panel;
        });
    }
}
