/*
 * A patrol monster. Starting from its spawn point, it walks left for 3 s, pauses, walks right for
 * 3 s and pauses again, in a loop, while Update applies the velocity. When the player enters its
 * trigger it stops patrolling and chases at speed 1. When the player leaves, it heads back toward
 * originPoint at 0.5, and GoBackJudge restarts the patrol once it is within 0.1 units. Touching
 * the player stops it and deals 1 damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderC : Role, IHealthAct
{
    Animator animator;
    Vector2 originPoint;
    public Vector2 velocity = Vector2.zero;
    public AudioClip dieSound, beAttackSound;
    protected SpiderC() : base(RoleType.Monster) {}
    private void Awake()
    {
        originPoint = transform.position;
        animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("WalkPingpong");
    }

    IEnumerator WalkPingpong(){
        while (true)
        {
            transform.eulerAngles = Vector3.zero;
            animator.SetFloat("Hor", -1);
            // At 0.4 units per second for 3 s, each leg covers 1.2 units, so a full cycle returns
            // the spider to where it started.
            velocity = Vector2.left * 0.4f;
            yield return new WaitForSeconds(3);
            velocity = Vector2.zero;
            animator.SetFloat("Hor", 0);
            yield return new WaitForSeconds(3);

            transform.eulerAngles = Vector3.up * 180;
            animator.SetFloat("Hor", 1);
            velocity = Vector2.right * 0.4f;
            yield return new WaitForSeconds(3);
            velocity = Vector2.zero;
            animator.SetFloat("Hor", 0);
            yield return new WaitForSeconds(3);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            // Stopping GoBackJudge keeps a pending return from restarting the patrol in the middle
            // of a chase.
            StopCoroutine("GoBackJudge");
            StopCoroutine("WalkPingpong");
            // The chase direction is set only on entry and is not updated while the player stays
            // inside.
            velocity = transform.position.x > collision.transform.position.x ? Vector2.left : Vector2.right;
            transform.eulerAngles = (velocity == Vector2.left) ? Vector3.zero : Vector3.up * 180;
            animator.SetFloat("Hor", (velocity == Vector2.left)? -1 : 1);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            // Example: at x = 3 with the origin at x = 1, the velocity becomes (-0.5, 0), heading
            // back left.
            velocity = transform.position.x > originPoint.x ? Vector2.left * 0.5f : Vector2.right * 0.5f;
            transform.eulerAngles = (velocity.x < 0) ? Vector3.zero : Vector3.up * 180;
            animator.SetFloat("Hor", (velocity.x < 0) ? -1 : 1);
            // At 0.5 units per second and 60 fps, a frame moves about 0.008 units, well inside the
            // 0.1 tolerance that GoBackJudge checks.
            StartCoroutine("GoBackJudge");
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag.Equals("Player"))
        {
            StopCoroutine("GoBackJudge");
            // GoBackJudge is stopped along with the movement, so a pending return cannot restart
            // the patrol after contact.
            velocity = Vector2.zero;
            collision.transform.GetComponent<IHealth>().TakeAttack(1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(velocity * Time.deltaTime, Space.World);
    }

    IEnumerator GoBackJudge(){
        // The loop only waits; the velocity set on trigger exit keeps moving the body until
        // WalkPingpong overwrites it.
        while(Vector2.Distance(originPoint, transform.position) > 0.1f){
            yield return null;
        }
        StartCoroutine("WalkPingpong");
    }


    #region //生命

    public void Die()
    {
        animator.SetTrigger("Die");
        AudioManager.PlaySoundEffect(dieSound, 0.3f);
        Destroy(gameObject, 2);
    }

    public void OnBeAttack()
    {
        animator.SetTrigger("beAttack");
        AudioManager.PlaySoundEffect(beAttackSound);
    }

    #endregion
}
