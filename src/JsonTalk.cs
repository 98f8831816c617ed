/*
 * Looks up dialogue text by id in the Talk resource, parsing the resource once and caching it in a
 * static field.
 */
using UnityEngine;

public static class JsonTalk
{
    private static JSONObject talks;
    public const string jsontalk = "Talk";

    public static JSONObject JsonParse(int id)
    {
        if (talks == null)
        {
            TextAsset asset = Resources.Load<TextAsset>(jsontalk);
            string jsonStr = asset.text;
            talks = new JSONObject(jsonStr);
        }
        foreach (JSONObject item in talks.list)
        {
            if ((int)item["Id"].n == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Wraps the entry's content string in a Talkinfo; JsonParse returns null when no entry has
    /// that Id.
    /// </summary>
    public static Talkinfo GetJson(int id)
    {
        Talkinfo info = new Talkinfo() { ID = id };
        JSONObject dataJsonObj = JsonParse(id);
        info.contenttalk = dataJsonObj["content"].str;


        return info;
    }
}

public struct Talkinfo
{
    public int ID;
    public string contenttalk;
}
