/*
 * Takes hits through IHealth without any effect, so attacks on it deal no damage.
 */
using UnityEngine;

public class ShieldPC : MonoBehaviour, IHealth
{
    private HealthAttribute health;

    public HealthAttribute HealthData => health;

    public void TakeAttack(float damage)
    {
        
    }
}
