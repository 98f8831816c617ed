// Stand-in for the JSONObject plug-in (a JSON reader for Unity), with only the members the
// scripts call; it parses through System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    /// <summary>
    /// An array's items, or an object's values in the order of keys.
    /// </summary>
    public List<JSONObject> list = new List<JSONObject>();
    private readonly List<string> keys = new List<string>();
    public string str;
    public float n;

    public JSONObject(string json)
    {
        using (JsonDocument document = JsonDocument.Parse(json))
        {
            Read(document.RootElement);
        }
    }

    private JSONObject(JsonElement element)
    {
        Read(element);
    }

    private void Read(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Array:
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JsonValueKind.Object:
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    keys.Add(property.Name);
                    list.Add(new JSONObject(property.Value));
                }
                break;
            case JsonValueKind.String:
                str = element.GetString();
                break;
            case JsonValueKind.Number:
                n = element.GetSingle();
                break;
        }
    }

    public JSONObject this[string key] => keys.IndexOf(key) < 0 ? null : list[keys.IndexOf(key)];
}
