/*
 * Fixed pickup positions; life is negativeInfinity when there is none.
 */
using UnityEngine;

public struct GoodPosInfo
{
    public Vector3 reviveCoin;
    public Vector3 life;
}
