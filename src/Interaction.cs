/*
 * A one-time story trigger whose talk entry is loaded by parsing the object's name as an integer,
 * so the name must be digits only.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interaction : MonoBehaviour
{
    public Talkinfo talkinfo;

    private void Awake()
    {
        talkinfo = JsonTalk.GetJson(int.Parse(name)); //获取json数据
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            // The pause set here is undone by StoryPanelC when the panel closes, and disabling the
            // collider keeps the story from showing again.
            Time.timeScale = 0f;
            GameObject obj = UIController.Instance.ShowNewPanel("Prefabs/StoryPanel", ShowPanelType.Override);
            Text text = obj.GetComponentInChildren<Text>();
            text.text = talkinfo.contenttalk;
            transform.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
