/*
 * Canvas-level UI singleton that keeps the revive-coin label current and spawns panel prefabs
 * under its second child, optionally destroying the panels already there. The buy button opens the
 * store panel the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public enum ShowPanelType
{
    Clear,
    Override
}

/// <summary>
/// 用于生成其他节点下的游戏物体 Canvas下
/// </summary>
public class UIController : MonoBehaviour
{
    public Button buyBtn;
    public Text coinNum;

    //不变的物体列表
    public Transform _Node_unchanged;
    //变化的物体，像弹出面板、商店界面
    public Transform _Node_change;

    public static UIController Instance
    {
        get;
        private set;
    }

    private void Awake()
    {
        Instance = this;

        // This relies on child order: child 0 holds the fixed UI and child 1 holds the spawned
        // panels.
        _Node_unchanged = transform.GetChild(0);
        _Node_change = transform.GetChild(1);

        UpdateCoinNum();

        buyBtn.onClick.AddListener(() =>
        {
            // Clear removes any open panels first, so only the store panel remains.
            BuyOC buyOC = Instance.ShowNewPanel(Definer.Prefab_BuyOC, ShowPanelType.Clear).GetComponent<BuyOC>();
            buyOC.Type = BuyOC.OpenType.OnStore;
            buyOC.OnCreatedInit();
        });
    }

    public void UpdateCoinNum()
    {
        coinNum.text = "x " + Storager.GetResidueReviveCoinValue().ToString();
    }

    /// <summary>
    /// 生成一个UI
    /// </summary>
    /// <param name="path"></param>
    /// <param name="type">决定是否要清除之前的面板情况</param>
    public GameObject ShowNewPanel(string path, ShowPanelType type)
    {
        // 将_Node_change 清空
        if (type == ShowPanelType.Clear)
        {
            // Destroy is deferred, so iterating by index up to childCount removes every child.
            for (int i = 0; i < _Node_change.childCount; i++)
            {
                Destroy(_Node_change.GetChild(i).gameObject);
            }
        }
        return UtilityFunc.CreatePrefab(path, _Node_change);
    }
}
