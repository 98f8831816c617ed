/*
 * Close destroys the StoryPanel(Clone) object and sets time scale back to 1, ending the pause that
 * Interaction started.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryPanelC : MonoBehaviour
{
    public Button Button;

    private void Close()
    {
        Destroy(GameObject.Find("StoryPanel(Clone)"));
        Time.timeScale = 1f;
    }

    private void Start()
    {
        Button.onClick.AddListener(Close);
    }
}
