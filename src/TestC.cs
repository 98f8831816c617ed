using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestC : MonoBehaviour
{
    public Slider Slider;
    public Text Text;
    AsyncOperation async;
    public string scence = string.Empty;

    /// <summary>
    /// Resets the progress bar and its label to zero.
    /// </summary>
    void bar()
    {
        Slider.value = 0;
        Text.text = "0%";
    }
    void onprogress()
    {
    }
}
