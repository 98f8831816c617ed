/*
 * Tracks level progress and player revival through a static Instance that is set in Awake.
 * GoToNextLayer moves the camera, advances the layer counter and switches the visible view child.
 * Revive checks ReviveIndex against that counter through IndexIsOK, places the player on a revive
 * point and restores health, colour and RainDropC state.
 */
using UnityEngine;

public class Lv1Control : MonoBehaviour
{
    public static Lv1Control Instance { get; private set; }

    public RoleHealth player;
    public GameObject playerPrefab;

    private int curMapLayer = 0;
    public int ReviveIndex { get; internal set; }

    public AudioManager audioManager;

    public CameraC cameraControl;

    public Transform mapLayerPoint;
    public Transform view;
    public Transform revivePoints;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        ReviveIndex = 0;
    }



    public void GoToNextLayer()
    {
        // The camera target is read before the increment. With curMapLayer 0 the camera goes to
        // mapLayerPoint child 0, the counter becomes 1 and view child 1 is shown.
        Vector3 targetPos = mapLayerPoint.GetChild(curMapLayer).position;
        cameraControl.GoToNextLayer(targetPos);

        this.curMapLayer++;
        switch (curMapLayer)
        {
            case 1:
                view.GetChild(0).gameObject.SetActive(false);
                view.GetChild(1).gameObject.SetActive(true);
                view.GetChild(2).gameObject.SetActive(false);
                break;
            case 2:
                view.GetChild(0).gameObject.SetActive(false);
                view.GetChild(1).gameObject.SetActive(false);
                view.GetChild(2).gameObject.SetActive(true);

                break;
        }
    }
    /// <summary>
    /// 复活
    /// </summary>
    public void Revive()
    {
        int defindex = 0;
        Vector3 targetPos;
        // If ReviveIndex does not belong to the current layer, the first point of that layer is
        // used instead. For example, layer 1 with ReviveIndex 1 falls back to child 3.
        if (IndexIsOK(out defindex))
        {
            //让玩家移动到那个位置
            targetPos = revivePoints.GetChild(ReviveIndex).position;

        }
        else
        {
            Debug.LogError("复活接触点有误！");
            targetPos = revivePoints.GetChild(defindex).position;

        }
        player.transform.position = targetPos;
        player.FullHP();
        player.GetComponent<SpriteRenderer>().color = Color.white;
        player.GetComponent<RainDropC>().Revive();
    }
    /// <summary>
    /// 查看复活点跟层级是否匹配
    /// </summary>
    private bool IndexIsOK(out int defindex)
    {
        // Revive points are grouped by child index: 0–2 for layer 0, 3–5 for layer 1 and 6–7 for
        // layer 2. Any other layer value logs an error and returns false with defindex 0.
        defindex = 0;
        switch (curMapLayer)
        {
            case 0:
                if (ReviveIndex >= 0 && ReviveIndex <= 2) { return true; }
                defindex = 0;
                return false;
            case 1:
                if (ReviveIndex >= 3 && ReviveIndex <= 5) { return true; }
                defindex = 3;
                return false;
            case 2:
                if (ReviveIndex == 6 || ReviveIndex == 7) { return true; }
                defindex = 6;
                return false;
        }
        Debug.LogError("层级记录有误");
        return false;
    }
    private void Update()
    {
        // Pressing the 0 key sets the stored ReviveCoin value to 0.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            PlayerPrefs.SetInt("ReviveCoin", 0);
        }
    }
}
