/*
 * Keeps the revive-coin count in PlayerPrefs under Product_ReviveCoin_Key and saves after every
 * change; a missing key reads as 0.
 */
using UnityEngine;

/// <summary>
/// 用于复活币的存储系统 还可以用于游戏中存储数据 PlayerPrefs.Save();
/// </summary>
public static class Storager
{
    /// <summary>
    /// 获取剩余的复活币的个数
    /// </summary>
    /// <returns></returns>
    internal static int GetResidueReviveCoinValue()
    {
        return PlayerPrefs.GetInt(Definer.Product_ReviveCoin_Key);
    }

    /// <summary>
    /// 使用一次复活币
    /// </summary>
    internal static void UseReviveCoin()
    {
        int value = PlayerPrefs.GetInt(Definer.Product_ReviveCoin_Key);
        // An empty balance is only logged; the count is still decremented and can go below zero.
        if (value <= 0)
            Debug.LogError("复活币数量为0进入此方法 有严重错误");
        PlayerPrefs.SetInt(Definer.Product_ReviveCoin_Key, value - 1);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// 商店购买
    /// </summary>
    /// <param name="num"></param>
    internal static void BuyReviveCoin(int num)
    {
        //玩家之前存储的结果
        int value = PlayerPrefs.GetInt(Definer.Product_ReviveCoin_Key);
        // Invalid input is only logged; the sum is written anyway.
        if (value < 0 || num <= 0) Debug.LogError("出现严重错误！复活币数量为负");
        PlayerPrefs.SetInt(Definer.Product_ReviveCoin_Key, value + num);
        PlayerPrefs.Save();
    }
}
