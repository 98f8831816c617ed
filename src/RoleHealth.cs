/*
 * HealthAttribute holds HP. RoleHealth refills HP to fillHP in Awake and reports hits and death to
 * the IHealthAct on the same object.
 */
using System;
using UnityEngine;

[Serializable]
public struct HealthAttribute
{
    public float HP;

    public HealthAttribute(float HP)
    {
        this.HP = HP;
    }
}

public class RoleHealth : MonoBehaviour, IHealth
{

    private IHealthAct selfAct;

    [SerializeField]
    protected HealthAttribute healthData;

    public float fillHP;

    /// <summary>
    /// Returns a copy, since HealthAttribute is a struct.
    /// </summary>
    public HealthAttribute HealthData => healthData;

    public void FullHP()
    {
        healthData.HP = fillHP;
    }

    private void Awake()
    {
        healthData = new HealthAttribute(fillHP);
        selfAct = GetComponent<IHealthAct>();
    }

    public virtual void TakeAttack(float damage)
    {
        if (healthData.HP <= 0)
        {
            return;
        }

        // Damage equal to or above HP kills: HP 1 and damage 1 calls Die, while HP 3 and damage 1
        // leaves 2 and calls OnBeAttack.
        if (healthData.HP <= damage)
        {
            healthData.HP = 0;
            selfAct.Die();
        }
        else
        {
            healthData.HP -= damage;
            selfAct.OnBeAttack();
        } 
        Debug.Log(name + "被攻击，受伤" + damage + " ,剩余" + healthData.HP);
    }


}
