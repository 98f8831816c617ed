/*
 * Global constants: the save-format version, Resources paths of prefabs, PlayerPrefs keys, store
 * status messages, scene hierarchy paths and the map's horizontal bounds.
 */
using UnityEngine;

/// <summary>
/// 静态类 用来给一些永恒不变的需要被全局访问的事物初始化的类
/// </summary>
public static class Definer
{
    #region VERSION
    /// <summary>
    /// StartPC writes this under VERSION_KEY whenever the stored number is lower; a key that was
    /// never written reads as 0.
    /// </summary>
    public const int PRE_VERSION = 2;
    public const string VERSION_KEY = "versionkey";
    #endregion

    #region  prefabName
    /// <summary>
    /// Prefab paths are relative to a Resources folder and are loaded through
    /// UtilityFunc.CreatePrefab, which calls Resources.Load.
    /// </summary>
    public const string Prefab_Good_Key = "Prefabs/KeyGood";
    public const string Prefab_Good_Shield = "Prefabs/ShieldGood";
    public const string Prefab_Good_Life = "Prefabs/LifeGood";
    public const string Prefab_Good_ReviveCoin = "Prefabs/ReviveCoinGood";

    public const string Prefab_Shield = "Prefabs/Shield";

    public const string Prefab_DeadPanel = "Prefabs/DeadPanel";
    public const string Prefab_WinPanel = "Prefabs/WinPanel";
    public const string Prefab_RevivePanel = "Prefabs/RevivePanel";

    public const string Prefab_StoryPanel = "Prefabs/StoryPanel";

    public const string Prefab_BuyOC = "Prefabs/BuyOC";
    public const string Prefab_NoCoinPanel = "Prefabs/NoCoinPanel";

    public const string Prefab_Monster_SmallSpider = "Prefabs/SmallSpider";

    public const string Prefab_Monster_Ghost_Left = "Prefabs/ghost_left";

    public const string Prefab_Monster_Ghost_Right = "Prefabs/ghost_right";

    public const string Prefab_Monster_AnglingSpider = "Prefabs/anglingSpider";

    public const string Prefab_Monster_BossSpider = "Prefabs/BossSpider";
    #endregion

    #region string
    public const string Product_Coin10 = "ReviveCoin10";

    //复活币的key
    public const string Product_ReviveCoin_Key = "ReviveCoin";

    /// <summary>
    /// PlayerPrefs flag that StartPC sets to 1 after the one-time grant of 25 revive coins.
    /// </summary>
    public const string Product_ReviveCoin_SendInit_Key = "InitReviveCoin";

    //商店返回提示语
    public const string Store_Init_Wait = "Connecting Store...";
    public const string Store_Purchase_Wait = "Waiting for purchasing...";
    public const string Store_Purchase_Success = "Purchase succeeded";
    public const string Store_Purchase_Failed = "Purchase failed";

    /// <summary>
    /// Slash-separated hierarchy paths, the form Transform.Find accepts.
    /// </summary>
    public const string ScreenLeftPoint = "Unchanged/OperatPanel/ScreenLeftPoint";
    public const string ScreenRightPoint = "Unchanged/OperatPanel/ScreenRightPoint";
    #endregion

    /// <summary>
    /// The map spans 256.5 world units between these x values, 245 minus -11.5.
    /// </summary>
    public static readonly float MapLeftBorderX = -11.5f;
    public static readonly float MapRightBorderX = 245f;
}
