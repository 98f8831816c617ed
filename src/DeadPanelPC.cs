/*
 * Wires the death panel's three buttons in Awake. One goes back to the Home scene, one reloads the
 * current scene by its name, and one tries to revive, which first checks the stored revive coin
 * count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeadPanelPC : MonoBehaviour
{
    public Button menu;

    public Button replayBtn;

    public Button reviveBtn;

    private void Awake()
    {
        menu.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Home");
        });

        replayBtn.onClick.AddListener(()=> { SceneManager.LoadScene(SceneManager.GetActiveScene().name); });

        reviveBtn.onClick.AddListener(() =>
        {
            int residueCoin = Storager.GetResidueReviveCoinValue();
            // With zero or fewer coins the NoCoinPanel prefab opens; otherwise the RevivePanel
            // prefab opens.
            if (residueCoin <= 0)
            {
                UIController.Instance.ShowNewPanel("Prefabs/NoCoinPanel", ShowPanelType.Clear);
            }
            else
            {
                UIController.Instance.ShowNewPanel("Prefabs/RevivePanel", ShowPanelType.Clear);
            }
        });
    }
}
