/*
 * Offers more revive coins after death. Yes opens the BuyOC panel marked as opened on death, and
 * no returns to the death panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class NoCoinPanelPC : MonoBehaviour
{
    public Button yesBtn;

    public Button noBtn;

    private void Awake()
    {
        yesBtn.onClick.AddListener(() =>
        {
            BuyOC buyOC = UIController.Instance.ShowNewPanel("Prefabs/BuyOC", ShowPanelType.Clear).GetComponent<BuyOC>();
            buyOC.Type = BuyOC.OpenType.OnDead;
            buyOC.OnCreatedInit();
        });

        noBtn.onClick.AddListener(() =>
        {
            UIController.Instance.ShowNewPanel("Prefabs/DeadPanel", ShowPanelType.Clear);
        });
    }
}
