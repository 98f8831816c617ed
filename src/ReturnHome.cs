/*
 * When ReturnButton is clicked, the "Home" scene loads and this object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReturnHome : MonoBehaviour
{
    public Button ReturnButton;
    void Start()
    {
        ReturnButton.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Home");
            Disshow();
        });
    }
    private void Disshow()
    {
        Destroy(gameObject);
    }
}
