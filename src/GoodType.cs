using UnityEngine;

/// <summary>
/// Passed to GoodPC together with the action to run on pickup.
/// </summary>
public enum GoodType
{
    Key,//钥匙
    Shield,//防护盾
    Life,//爱心
    ReviveCoin,//复活币
}
