/*
 * Static readers for level JSON text assets under Resources: spawn queues from LvN, revive points
 * from LvNPosition, and fixed pickup positions from good. Each call loads and parses its asset
 * again, and nothing is cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class LvConfigJsonParser : MonoBehaviour
{
    /// <summary>
    /// 动态生成怪物和道具的配置表
    /// </summary>
    /// <param name="id">关卡Id</param>
    public static Queue<GoPosInfo> GetLvGoConfig(int id)
    {
        Queue<GoPosInfo> goPosInfos = new Queue<GoPosInfo>();
        // Level 2 reads the asset "Lv2"; the queue keeps file order, which DnamicCreator relies on
        // because it checks only the head.
        TextAsset asset = Resources.Load<TextAsset>("Lv" + id);
        string jsonStr = asset.text;
        JSONObject j = new JSONObject(jsonStr);
        foreach (JSONObject item in j.list)
        {
            GoPosInfo info = new GoPosInfo();
            //怪物的id
            info.id = int.Parse(item["id"].str);
            // Positions in this file are split on the full-width comma '，', not the ASCII comma
            // used by the other readers.
            string[] pos = item["Position"].str.Split('，');
            info.pos = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]));
            goPosInfos.Enqueue(info);
        }
        return goPosInfos;
    }

    /// <summary>
    /// 获取安全区复活点
    /// </summary>
    /// <param name="id">关卡Id</param>
    /// <returns></returns>
    public static List<Vector3> GetRevivePosConfig(int id)
    {
        List<Vector3> RevivePos = new List<Vector3>();
        //获取配置对象
        TextAsset asset = Resources.Load<TextAsset>("Lv" + id + "Position");
        string jsonStr = asset.text;
        JSONObject j = new JSONObject(jsonStr);
        foreach (JSONObject item in j.list)
        {
            string[] pos = item["Position"].str.Split(',');
            float x = float.Parse(pos[0]);
            float y = float.Parse(pos[1]);

            RevivePos.Add(new Vector3(x, y));
        }
        return RevivePos;
    }

    public static List<GoodPosInfo> GetGoodsInfo()
    {
        List<GoodPosInfo> info = new List<GoodPosInfo>();
        //获取配置对象
        TextAsset asset = Resources.Load<TextAsset>("good");
        string jsonStr = asset.text;
        JSONObject j = new JSONObject(jsonStr);

        foreach (JSONObject item in j.list)
        {
            
            GoodPosInfo good = new GoodPosInfo();
            string[] pos = item["复活币"].str.Split(',');
            good.reviveCoin = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]));
            // A heart field of "Null" marks no heart, and negativeInfinity then tells
            // DnamicCreator to skip it.
            if (!item["爱心"].str.Equals("Null"))
            {
                pos = item["爱心"].str.Split(',');
                good.life = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]));
            }
            else
            {
                good.life = Vector3.negativeInfinity;
            }

            info.Add(good);
        }
        return info;
    }
}
