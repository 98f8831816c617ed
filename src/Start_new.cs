/*
 * Wires the Skip button so a click loads the "Start" scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Start_new : MonoBehaviour
{
    public Button Skip;
    public AudioSource Bg1;

    void Start()
    {
        Skip.onClick.AddListener(skip);           
    }
    void skip()
    {
        SceneManager.LoadScene("Start");
    }
}
