/*
 * Loading-screen script: starts loading the scene named in scence asynchronously and shows its
 * progress on the slider and percentage text each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestC : MonoBehaviour
{
    public Slider Slider;
    public Text Text;
    AsyncOperation async;
    public string scence = string.Empty;

    void Start()
    {
        bar();
        async = SceneManager.LoadSceneAsync(scence);
    }

    void Update()
    {
        onprogress();
    }

    void bar()
    {
        Slider.value = 0;
        Text.text = "0%";
    }
    void onprogress()
    {
        Slider.value = async.progress;
        // For example, a progress of 0.45 shows "45%".
        Text.text = (int)(async.progress * 100) + "%";
    }
}
