/*
 * Start-screen controller. On Start it stamps the save version, grants a one-time set of revive
 * coins and hides the transition panel. It also wires the start button to show that panel and load
 * the Home scene two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// 用来控制开始场景 的总代码
/// </summary>
public class StartPC : MonoBehaviour
{
    public AudioSource BGAudio;
    public Button StartBtn;
    public Animator Panel;
    public GameObject panel;
 
    // Start is called before the first frame update
    void Start()
    {
        VersionTest();
        InitReviveCoin();
        Panel.enabled = false;
        panel.SetActive(false);
        StartBtn.onClick.AddListener(() =>
        {
            // Invoke calls the method by name, so renaming startbtn breaks the delayed scene load.
            Invoke("startbtn", 2f);
            mask();
        });        
    }

    void startbtn()
    {
        SceneManager.LoadScene("Home");
    }

    void mask()
    {
        panel.SetActive(true);
        Panel.enabled = true;
    }

    void VersionTest()
    {
        if (PlayerPrefs.GetInt(Definer.VERSION_KEY) < Definer.PRE_VERSION)
        {
            PlayerPrefs.SetInt(Definer.VERSION_KEY, Definer.PRE_VERSION);
            PlayerPrefs.Save();
        }
    }

    void InitReviveCoin()
    {
        // An unset flag reads as 0, so the 25 coins are granted only until the flag is written.
        if (PlayerPrefs.GetInt(Definer.Product_ReviveCoin_SendInit_Key) == 0)
        {
            Storager.BuyReviveCoin(25);
            PlayerPrefs.SetInt(Definer.Product_ReviveCoin_SendInit_Key, 1);
        }
    }
}
