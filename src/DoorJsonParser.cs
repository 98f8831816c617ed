/*
 * Reads teleport-door entries from the Door text resource and turns one into a DoorConfigInfo for
 * LvController.DoorTransfer. The JSON is parsed once and cached in a static field, and each lookup
 * scans the list for a matching Id.
 */
using UnityEngine;

/// <summary>
/// 传送门配置解析
/// </summary>
public class DoorJsonParser
{
    private const string configPath = "Door";
    private static JSONObject j;

    /// <summary>
    /// 通过id获取传送门的信息，用于加载对应关卡
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static DoorConfigInfo GetDoorConfigInfo(int id)
    {
        DoorConfigInfo info = new DoorConfigInfo { id = id };
        JSONObject dataJsonObj = FindJsonObjById(id);
        //玩家在场景中位置
        string[] pPos = dataJsonObj["Player position"].str.Split(',');
        // The position text is "x,y" and z stays 0; for example, "3.5,-2" gives (3.5,-2,0).
        info.playerPos = new Vector3(float.Parse(pPos[0]), float.Parse(pPos[1]));
        //相机在场景中位置
        string cPosStr = dataJsonObj["Camera"].str;
        // The literal "Null" means the camera is left where it is; negativeInfinity is the marker
        // DoorTransfer checks.
        if (cPosStr.Equals("Null"))
        {
            info.cameraPos = Vector3.negativeInfinity;
        }
        else
        {
            string[] cPos = cPosStr.Split(',');
            // The camera z is pinned to -10 rather than read from the config.
            info.cameraPos = new Vector3(float.Parse(cPos[0]), float.Parse(cPos[1]), -10);
        }
        info.lv = (int)dataJsonObj["Lv"].n;
        return info;
    }

    public static JSONObject FindJsonObjById(int id)
    {
        if (j == null)
        {
            TextAsset asset = Resources.Load<TextAsset>(configPath);
            string jsonStr = asset.text;
            j = new JSONObject(jsonStr);
        }
        foreach (JSONObject item in j.list)
        {
            if (item["Id"].n == id)
            {
                return item;
            }
        }
        // When no entry has the requested Id, this returns null.
        return null;
    }
}

/// <summary>
/// 传送门的配置信息
/// </summary>
public struct DoorConfigInfo
{
    public int id;
    public Vector3 playerPos;
    public Vector3 cameraPos;
    public int lv;
}
