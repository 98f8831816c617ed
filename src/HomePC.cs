/*
 * The home screen. It makes the sound icon match the background music's mute state, and the sound
 * button toggles mute. The level button shows a mask panel and loads the "Loading" scene 2.1
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;//加载场景包
public class HomePC : MonoBehaviour
{
    public GameObject Panel;//遮罩图创建时初始FALSE
    public Image voice;//声音
    public Button  Voice;//声音按钮
    public Button LV1;//关卡1
    public AudioSource BG;//背景音乐

    private void Start()
    {
        Panel.SetActive(false);//游戏开始前遮罩图片隐藏
        if (BG.mute == true)//静音时显示关闭图
        {
            voice.sprite = Resources.Load<Sprite>("Sprites/声音关");
        }
        else
        {
            voice.sprite = Resources.Load<Sprite>("Sprites/声音");
        }
           Voice.onClick.AddListener(VoiceControl);//控制声音按钮

        LV1.onClick.AddListener(() =>
        {
            // Invoke finds the method by its name, so it must match lv1 exactly. The delay lets
            // the mask panel show before the scene changes.
            Invoke("lv1", 2.1f);//等待2.1秒执行方法
            mask();     
        });  
    }
    private void mask()
    {
        Panel.SetActive(true);//遮罩图打开
    }       
    private void lv1()
    {
        SceneManager.LoadSceneAsync("Loading");
    }      
    private void VoiceControl()//声音控制器
    {
        // The sprite is picked from the state before the flip, so it shows the state that mute is
        // about to take.
        if (BG.mute == true)
        {
            voice.sprite = Resources.Load<Sprite>("Sprites/声音");
        }
        else//播放反向图
        {
            voice.sprite = Resources.Load<Sprite>("Sprites/声音关");
        }
        BG.mute = !BG.mute;//切换静音
    }
    private void Update()
    {

    }
}
