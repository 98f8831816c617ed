using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;//加载场景包
public class Return : MonoBehaviour
{
    public Button ReturnPlay;
    // Start is called before the first frame update
    void Start()
    {
        ReturnPlay.onClick.AddListener(() => {
            // LoadScene finishes on the next frame, so Disshow still runs before the switch.
            SceneManager.LoadScene("TestLv3");
            Disshow();
        });
    }
    private void Disshow()
    {
        Destroy(gameObject);
    }


}
