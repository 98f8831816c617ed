/*
 * Spawns level objects as the player advances. SetLevel destroys the previous spawns and loads a
 * queue of id and position entries, and each FixedUpdate spawns the head entry once the player is
 * within radius of it. Start also places the key good and the fixed revive coins and hearts. It
 * uses LvController.Instance, which LvController.Awake sets before any Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DnamicCreator : MonoBehaviour
{
    public Transform playerPos;

    public Transform lvGos;
    private Queue<GoPosInfo> currentLevelConfig;

    public float radius = 10f;

    // Start is called before the first frame update
    void Start()
    {
        // The spawn radius becomes the camera's visible width in world units, replacing the
        // inspector value.
        radius = Camera.main.GetComponent<CameraC>().screenWidthInWorld;
        //生成钥匙来解锁电梯
        LvController.Instance.CreateKeyGood(new Vector3(17, -26), "InteractionGround2");

        //生成复活币 与 爱心   是固定的
        List<GoodPosInfo> goodposinfos = LvConfigJsonParser.GetGoodsInfo();
        foreach (var info in goodposinfos)
        {
            LvController.Instance.CreateReviveCoinGood(info.reviveCoin);
            // Entries with no heart carry Vector3.negativeInfinity, the marker written by
            // LvConfigJsonParser.GetGoodsInfo.
            if (!info.life.Equals(Vector3.negativeInfinity))
            {
                LvController.Instance.CreateLifeGood(info.life);
            }
        }
    }

    public void SetLevel(int lv)
    {
        // Destroy is deferred to the end of the frame, so childCount and the indices stay stable
        // during this loop.
        for (int i = 0; i < lvGos.childCount; i++)
        {
            Debug.Log("----------" + lvGos.childCount);
            Destroy(lvGos.GetChild(i).gameObject);
        }
        currentLevelConfig = LvConfigJsonParser.GetLvGoConfig(lv);
    }

    private void FixedUpdate()
    {
        // The queue is null before the first SetLevel call and empty once every entry has spawned.
        if (currentLevelConfig == null || currentLevelConfig.Count == 0)
            return;

        //判断生成怪物
        if (Vector3.Distance(playerPos.position, currentLevelConfig.Peek().pos) <= radius)
            CreateLevelGo(currentLevelConfig.Dequeue());
 

        //防止出现配置表错误 或者 玩家跳过距离过大特殊情况的判断
        if (currentLevelConfig.Count > 0)
        {
            // Only the queue head is tested, so spawning follows file order and at most one entry
            // spawns per step by distance.
            float x = playerPos.position.x;
            // If the player's x is past the head entry, every remaining entry spawns at once; for
            // example, with the head at x=40 and the player at x=41, the whole queue is flushed.
            if (x > currentLevelConfig.Peek().pos.x)
            {
                while (currentLevelConfig.Count > 0)
                {
                    CreateLevelGo(currentLevelConfig.Dequeue());
                }
            }
        }
    }

    /// <summary>
    /// Spawns are parented under lvGos, so the next SetLevel removes them.
    /// </summary>
    private void CreateLevelGo(GoPosInfo info)
    {
        // Ids above BossSpider (5), such as YoungKnight and ElderKnight, are dropped without
        // spawning.
        if (info.id > (int)Monster.BossSpider)
            return;
        //生成对应的怪物或者道具
        //怪物从1开始，节省0作为道具
        UtilityFunc.CreatePrefab(GoPrefabPath(info.id), info.pos, lvGos);
    }

    /// <summary>
    /// Maps a Monster id to its prefab path; any other id yields null.
    /// </summary>
    private string GoPrefabPath(int id)
    {
        switch (id)
        {
            case (int)Monster.GhostLeft:
                return Definer.Prefab_Monster_Ghost_Left;
            case (int)Monster.GhostRight:
                return Definer.Prefab_Monster_Ghost_Right;
            case (int)Monster.SmallSpider:
                return Definer.Prefab_Monster_SmallSpider;
            case (int)Monster.AnglingSpider:
                return Definer.Prefab_Monster_AnglingSpider;
            case (int)Monster.BossSpider:
                return Definer.Prefab_Monster_BossSpider;
            default:
                return null;
        }
    }
}
