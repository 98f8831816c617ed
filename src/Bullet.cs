/*
 * A projectile that its spawner configures right after Instantiate with damage, targetTag, selfTag
 * and a direction. It destroys itself after life seconds. When it hits a non-trigger collider it
 * damages objects tagged targetTag, and it is destroyed unless the collider carries selfTag.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    Rigidbody2D rig;
    public float damage;
    public string targetTag, selfTag;
    public float force = 3;
    public float life = 1.5f;

    private void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
        // The timer uses life as read inside Awake, which Instantiate runs immediately, so
        // changing life after spawning does not change the lifetime.
        Destroy(gameObject, life);
    }

    public void SetDirection(Vector2 dir)
    {
        // The impulse scales with the length of dir, so a longer dir gives a faster bullet.
        rig.AddForce(dir * force, ForceMode2D.Impulse);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.isTrigger)
        {
            return;
        }

        if (collision.tag.Equals(targetTag))
        {
            collision.GetComponent<IHealth>().TakeAttack(damage);
        }

        if (!collision.tag.Equals(selfTag)){
            Destroy(gameObject);
    }

    }

}
