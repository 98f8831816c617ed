/*
 * One spawn entry: a Monster id and its world position.
 */
using UnityEngine;

public struct GoPosInfo
{
    public int id;
    public Vector3 pos;
}
