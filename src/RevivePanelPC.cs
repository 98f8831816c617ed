/*
 * Asks whether to spend a revive coin, showing the count stored when the panel wakes. Yes revives
 * the player, spends the coin, refreshes the coin display and closes the panel; no returns to the
 * death panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePanelPC : MonoBehaviour
{
    public Button yesBtn;
    public Button noBtn;

    public Text description;
    private void Awake()
    {
        description.text = "您当前剩余复活币数量为<color=purple>" + Storager.GetResidueReviveCoinValue() + "</color>,是否花费一币复活";
        yesBtn.onClick.AddListener(() =>
        {
            LvController.Instance.Revive();
            Storager.UseReviveCoin();
            UIController.Instance.UpdateCoinNum();
            Destroy(gameObject);
        });

        noBtn.onClick.AddListener(() =>
        {
            UIController.Instance.ShowNewPanel("Prefabs/DeadPanel", ShowPanelType.Clear);
        });
    }
}
