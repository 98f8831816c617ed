/*
 * Level-config spawn ids, numbered from GhostLeft = 1 through ElderKnight = 7.
 */
using UnityEngine;

public enum Monster
{
    GhostLeft = 1,
    GhostRight,
    SmallSpider,
    AnglingSpider,
    BossSpider,
    YoungKnight,
    ElderKnight,
}
