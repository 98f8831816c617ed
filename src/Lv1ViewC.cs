/*
 * Drives the level's death, revive, purchase and win dialogs, each instantiated under ui_root from
 * a panel prefab. The button handlers chain them: the die panel leads to the revive prompt or the
 * no-money panel, the revive prompt asks for a second confirmation, and declining at any step
 * reopens the die panel. Each chained panel destroys itself after its handler runs. A confirmed
 * revive calls Lv1Control.Instance.Revive, spends a coin and refreshes the coin counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lv1ViewC : MonoBehaviour
{
    public static Lv1ViewC Instance { get; private set; }
    public GameObject winPanel;
    public GameObject diePanel;
    public GameObject RevivePanel;
    public GameObject Re_YesPanel;
    public GameObject NomoneyPanel;

    public Transform ui_root;
    public Button buyBtn;
    public Text coinNum;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // The store button opens the purchase panel in OnStore mode without the
        // return-to-die-panel listener that ShowBuyPanelFromDie adds.
        buyBtn.onClick.AddListener(() =>
        {
            BuyOC buyOC = UtilityFunc.CreatePrefab("Prefabs/BuyOC", ui_root).GetComponent<BuyOC>();
            buyOC.Type = BuyOC.OpenType.OnStore;
            buyOC.OnCreatedInit();
        });
        UpdateCoinNum();

    }

    /// <summary>
    /// 显示死亡界面
    /// </summary>
    public void ShowDiePanel()
    {
        // A new copy is made on every call, so each return from another panel builds a fresh die
        // panel with its own listener.
        GameObject die1 = GameObject.Instantiate(diePanel, ui_root);
        die1.transform.Find("ReviveBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The coin count is read at click time; zero or fewer coins routes to the no-money
            // panel instead of the revive prompt.
            if (Storager.GetResidueReviveCoinValue() <= 0)
            {
                ShowNoMoenyPanel();
            }
            else
            {
                ShowRevivePanel();
            }
            GameObject.Destroy(die1);
        });
    }
    public void ShowWinPanel()
    {
        GameObject win = GameObject.Instantiate(winPanel, ui_root);

    }
    public void ShowRevivePanel()
    {
        GameObject revive1 = GameObject.Instantiate(RevivePanel, ui_root);
        //绑定数据 或者 更改显示
        revive1.transform.Find("CoinsImage/NumberText").GetComponent<Text>().text = "You have " + Storager.GetResidueReviveCoinValue() + " ReviveCoins now ,Revive？";
        // The prompt text above uses the coin count from the moment the panel opened.
        revive1.transform.Find("YesButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            //点击yes后
            ShowRe_YesPanel();
            GameObject.Destroy(revive1);
        });
        revive1.transform.Find("NoButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            //点击no后
            ShowDiePanel();
            GameObject.Destroy(revive1);
        });
    }

    public void ShowRe_YesPanel()
    {
        GameObject re_yes1 = GameObject.Instantiate(Re_YesPanel, ui_root);
        re_yes1.transform.Find("YesButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            //点击yes后
            SureToRevive();
            GameObject.Destroy(re_yes1);
        });
        re_yes1.transform.Find("NoButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            //点击no后
            ShowDiePanel();
            GameObject.Destroy(re_yes1);
        });

    }

    void SureToRevive()
    {
        // The count is checked again at confirmation time. With no coins left, the no-money panel
        // opens and no revive happens.
        if (Storager.GetResidueReviveCoinValue() <= 0)
        {
            ShowNoMoenyPanel();
        }
        else
        {
            // The player is revived before the coin is spent, and then the counter text is
            // refreshed from storage.
            Lv1Control.Instance.Revive();
            Storager.UseReviveCoin();
            Instance.UpdateCoinNum();
        }
    }

    public void ShowNoMoenyPanel()
    {
        GameObject nomoney = GameObject.Instantiate(NomoneyPanel, ui_root);
        nomoney.transform.Find("YesButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            //点击yes后
            ShowBuyPanelFromDie();
            GameObject.Destroy(nomoney);
        });
        nomoney.transform.Find("NOButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            //点击no后
            ShowDiePanel();
            GameObject.Destroy(nomoney);
        });
    }

    /// <summary>
    /// 从死亡界面跳转来的
    /// 买完需要去到死亡界面 而不是取消
    /// </summary>
    public void ShowBuyPanelFromDie()
    {
        // The prefab is loaded from the same Resources path the store button uses through
        // UtilityFunc.CreatePrefab.
        GameObject pb = Resources.Load<GameObject>("Prefabs/BuyOC");
        GameObject buy1 = GameObject.Instantiate(pb, ui_root);
        // OnStore: its own Cancel only closes it, and the hook below goes back to this level's
        // die panel.
        buy1.GetComponent<BuyOC>().Type = BuyOC.OpenType.OnStore;
        buy1.GetComponent<BuyOC>().OnCreatedInit();
        // This listener is added after OnCreatedInit and runs in addition to BuyOC's own handling
        // of the button.
        buy1.transform.Find("Cancelbtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ShowDiePanel();
            GameObject.Destroy(buy1);
        });
    }

    public void ShowBuyPanelFromStore()
    {
        Time.timeScale = 0;
    }

    public void UpdateCoinNum()
    {
        // Shows the remaining coins, for example "x 3". It is called at Start and after each
        // revive.
        coinNum.text = "x " + Storager.GetResidueReviveCoinValue();
    }
}
