/*
 * Scene-wide level controller: a singleton that holds the player references, switches levels,
 * handles door teleports, revives the player and spawns pickup goods. GoToNewLevel passes a level
 * number to the spawner, the revive-point list, the background sprite and the music. Each
 * Create*Good method instantiates a pickup prefab and gives GoodPC a type plus a callback that
 * runs on pickup. Other scripts reach it through Instance, which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用来控制切换场景 核心对象
/// </summary>
public class LvController : MonoBehaviour
{
    private static LvController instance;
    public static LvController Instance => instance;

    private void Awake()
    {
        // This requires an object tagged Player with a PlayerHealth component when this object
        // wakes.
        player = GameObject.FindWithTag("Player").transform;
        playerHealth = player.GetComponent<PlayerHealth>();
        instance = this;
    }

    public Transform player;
    public PlayerHealth playerHealth;
    public TearPlayerOC playerOC;

    public DnamicCreator dnamic;

    [Header("BG Img")]
    public UnityEngine.UI.Image bgImg;
    public Sprite[] bgmImgs;
    [Space(10)]
    public AudioManager audioManager;

    public int currentLevel = 1;
    [HideInInspector]
    public List<Vector3> revivePos;

    /// <summary>
    /// 传送门
    /// </summary>
    /// <param name="info"></param>
    public void DoorTransfer(DoorConfigInfo info)
    {
        player.position = info.playerPos;
        // negativeInfinity marks a door that leaves the camera where it is.
        if (!info.cameraPos.Equals(Vector3.negativeInfinity))
        {
            Debug.Log(info.cameraPos);
            Camera.main.transform.position = info.cameraPos;
        }
        // The level reloads only when the door leads to a different level, so same-level doors
        // keep the existing spawns.
        if (info.lv != currentLevel)
        {
            GoToNewLevel(info.lv);
        }
    }

    void Start()
    {
        //目前只有一关 写死
        GoToNewLevel(1);
    }

    /// <summary>
    /// 跳转到一个新的场景
    /// </summary>
    /// <param name="lv"></param>
    public void GoToNewLevel(int lv)
    {
        dnamic.SetLevel(lv);
        revivePos = LvConfigJsonParser.GetRevivePosConfig(lv);
        // Levels are 1-based, so level 1 uses bgmImgs[0].
        bgImg.sprite = bgmImgs[lv - 1];
        audioManager.PlayLevelSound(lv);
        Debug.Log("跳转到Lv" + lv);
        currentLevel = lv;
    }

    private Vector3 GetRevivePos()
    {
        if (revivePos == null)
        {
            Debug.LogError("revivePos == null !!!");
        }
        // The scan starts from the first point, so that point is returned when no other visited
        // point is nearer.
        Vector3 minPos = revivePos[0];

        foreach (var item in revivePos)
        {
            // Outside level 5, the scan stops at the first point ahead of the player. For example,
            // with points at x 0, 10 and 20 and the player at (15,0), points 0 and 10 are checked,
            // 20 ends the loop, and (10,0) at distance 5 is chosen.
            if (item.x > player.position.x && currentLevel != 5)
                break;
            if (Vector3.Distance(player.position, item) < Vector3.Distance(player.position, minPos))
                minPos = item;
        }
        return minPos;
    }

    public void CreateKeyGood(Vector3 position, params string[] gearPath)
    {
        GameObject Key = UtilityFunc.CreatePrefab(Definer.Prefab_Good_Key, position, null);
        GoodPC goodPC = Key.GetComponent<GoodPC>();

        goodPC.SetTypeAndGain(GoodType.Key, () =>
        {
            for (int i = 0; i < gearPath.Length; i++)
            {
                // Each path is resolved under the Grid object, and its Animator is enabled when
                // the key is picked up.
                UtilityFunc.FindCompoentByPath<Animator>(GameObject.Find("Grid").transform, gearPath[i]).enabled = true;
            }
        });
    }

    public void CreateShieldGood(Vector3 position)
    {
        GameObject Shield = UtilityFunc.CreatePrefab(Definer.Prefab_Good_Shield, position, null);
        GoodPC goodPC = Shield.GetComponent<GoodPC>();
        goodPC.SetTypeAndGain(GoodType.Shield, () =>
        {
            GameObject shield = UtilityFunc.CreatePrefab(Definer.Prefab_Shield, player);
            // Invincibility and the shield object both last 3 seconds.
            playerHealth.StartInvincible(3f);
            Destroy(shield, 3f);
        }
        );
    }

    public void CreateReviveCoinGood(Vector3 position)
    {
        GameObject ReviveCoin = UtilityFunc.CreatePrefab(Definer.Prefab_Good_ReviveCoin, position, null);
        GoodPC goodPC = ReviveCoin.GetComponent<GoodPC>();

        goodPC.SetTypeAndGain(GoodType.ReviveCoin, () =>
        {
            // Stores one extra revive coin, then refreshes the on-screen count.
            Storager.BuyReviveCoin(1);
            UIController.Instance.UpdateCoinNum();
        });
    }

    public void CreateLifeGood(Vector3 position)
    {
        GameObject Life = UtilityFunc.CreatePrefab(Definer.Prefab_Good_Life, position, null);
        GoodPC goodPC = Life.GetComponent<GoodPC>();

        goodPC.SetTypeAndGain(GoodType.Life, () =>
        {
            playerHealth.FullHp();
            playerOC.OnFullHP();
        });
    }

    public void LifeFull()
    {
        playerHealth.FullHp();
        playerOC.OnFullHP();
    }

    public void Revive()
    {
        // Moves the player to the point chosen by GetRevivePos, then restores full health.
        playerOC.Revive(GetRevivePos());
        playerHealth.FullHP();
    }
}
