/*
 * While the player is inside this trigger, the Player transform is parented to My, so it moves
 * along with My; on exit it goes back to the scene root. Both transforms come from inspector
 * references, not from the colliding object.
 */
using UnityEngine;

public class Drog : MonoBehaviour
{
        public Transform Player;
        public Transform My;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag=="Player")
        {
           Player.parent= My;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Player.parent = null;
        }
    }
}
