/*
 * Deals 1 damage through IHealth to any Player-tagged object that collides with the plank.
 */
using UnityEngine;

public class PlankC : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        
        if (collision.transform.tag.Equals("Player"))
        {
            collision.transform.GetComponent<IHealth>().TakeAttack(1f);
        }
    }
}
