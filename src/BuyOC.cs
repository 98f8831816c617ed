/*
 * A purchase panel for a single consumable, "ReviveCoin10", bought through Unity IAP. Awake starts
 * store initialization; OnInitialized fills the title, description and price from store metadata
 * and hides the wait panel, and until then a buy click only logs. A purchase shows the wait panel,
 * and ProcessPurchase or OnPurchaseFailed update its text and close it after a delay. A successful
 * purchase adds ten coins through Storager and refreshes the coin display. The creator must call
 * OnCreatedInit to wire the buttons, and Type chooses what cancel does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class BuyOC : MonoBehaviour, IStoreListener
{
    public Button buyBtn, cancelBtn;
    public Text titleText, desText, numText, priceText;
    public OpenType Type { get; set; }

    public enum OpenType
    {
        OnDead,
        OnStore
    }

    public GameObject waitPanel;
    public Text waitPanelText;

    bool isStoreReady = false;

    private IStoreController controller;
    private IExtensionProvider extensions;

    private void Awake()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct("ReviveCoin10", ProductType.Consumable);

        // Initialization finishes later, through the IStoreListener callbacks on this object.
        UnityPurchasing.Initialize(this, builder);
    }

    //  初始化
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        isStoreReady = true;
        StoreReadyWork();
        Debug.Log("initialized ok");
    }

    //  初始化败
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("initial failed");
    }

    // 购买失败
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        BuyFailed();
    }

    // 购买成功
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        BuySuccess();
        // Complete tells IAP that the consumable has been granted, so the transaction is not
        // delivered again.
        return PurchaseProcessingResult.Complete;
    }

    void Start()
    {
        // This text stays up until StoreReadyWork closes the panel after a successful
        // initialization.
        waitPanelText.text = "Connecting Store...";
    }

    public void OnCreatedInit()
    {
        buyBtn.onClick.AddListener(()=>{BuyProduct();});
        cancelBtn.onClick.AddListener(()=>{
            // When the panel opens from death, cancel goes back to the dead panel; from the store,
            // it only destroys this panel.
            if(Type == OpenType.OnDead)
                UIController.Instance.ShowNewPanel("Prefabs/DeadPanel", ShowPanelType.Clear);
            else
                Destroy(gameObject);
        });
    }



    #region 组件函数

    void BuyProduct()
    {
        // Before OnInitialized runs, controller is unassigned, so this check is what keeps
        // InitiatePurchase from being reached.
        if (isStoreReady == false)
        {
            Debug.Log("store waiting...");
        }
        else
        {
            Debug.Log("start buy");
            waitPanel.SetActive(true);
            waitPanelText.text = "Waiting for purchasing...";
            controller.InitiatePurchase("ReviveCoin10");
        }
    }

    void StoreReadyWork()
    {
        Product product = controller.products.WithID("ReviveCoin10");

        titleText.text = product.metadata.localizedTitle;
        desText.text = product.metadata.localizedDescription;
        priceText.text = product.metadata.localizedPriceString;

        CloseWaitPanel();
    }

    void BuySuccess()
    {
        Debug.Log("buy success");
        Storager.BuyReviveCoin(10);
        waitPanelText.text = "Purchase succeeded";
        UIController.Instance.UpdateCoinNum();
        // The delay leaves the success text readable before the panel hides.
        Invoke("CloseWaitPanel", 1);
    }

    void BuyFailed()
    {
        Debug.Log("buy failed");
        waitPanelText.text = "Purchase failed";
        Invoke("CloseWaitPanel", 1.5f);
    }

    void CloseWaitPanel()
    {
        waitPanel.SetActive(false);
    }

    #endregion
}
