/*
 * Keeps the Animator off until the player first enters the trigger, then leaves it running for
 * good.
 */
using UnityEngine;

public class InteractionGround : MonoBehaviour
{
    public Animator Animator;

    private void Awake()
    {
        Animator.enabled = false;
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            Animator.enabled = true;
        }
    }
}
