/*
 * Public GoToNextScene loads the scene named "Start", replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimaEventHandler : MonoBehaviour
{
    public void GoToNextScene()
    {
        SceneManager.LoadScene("Start");
    }
}
