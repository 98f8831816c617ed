/*
 * Adds invincibility and healing to RoleHealth. While the invincible flag is set, TakeAttack
 * returns early, and a coroutine clears the flag after the given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : RoleHealth
{
    private bool invincible;

    public override void TakeAttack(float damage)
    {
        if (invincible)
        {
            return;
        }
        base.TakeAttack(damage);
    }

    public void StartInvincible(float time)
    {
        invincible = true;
        // A new shield restarts the timer, so an earlier timer cannot end it early.
        StopAllCoroutines();
        StartCoroutine(InvincibleTimer(time));
    }

    private IEnumerator InvincibleTimer(float time)
    {
        if (invincible)
        {
            yield return new WaitForSeconds(time);
            invincible = false;
        }
    }

    public void AddHp(float hpAdd)
    {
        Debug.Log("增加血量 + " + hpAdd);
        // Healing clamps at fillHP: with fillHP 5 and HP 4, adding 2 leaves HP at 5.
        if (healthData.HP + hpAdd >= fillHP)
        {
            healthData.HP = fillHP;
            return;
        }
        healthData.HP += hpAdd;
    }

    /// <summary>
    /// Does the same as the base FullHP.
    /// </summary>
    public void FullHp()
    {
        healthData.HP = fillHP;
    }
}
