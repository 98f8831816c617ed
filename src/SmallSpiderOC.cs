/*
 * A spider enemy that patrols around its start point and chases the player while the player is
 * inside its trigger. It walks home when the player leaves and resumes patrolling once near home.
 * Update moves it by velocity in world space. Coroutines are started and stopped by name, so the
 * trigger and collision handlers can cancel each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallSpiderOC : Role, IHealthAct
{
    private Animator animator;

    public Vector2 velocity = Vector2.zero;

    private Vector2 originPoint;

    public AudioClip dieSound;

    public AudioClip beAttackSound;


    protected SmallSpiderOC() : base(RoleType.Monster)
    {
    }

    private void Awake()
    {
        originPoint = transform.position;
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        StartCoroutine("WalkPingpong");
    }

    /// <summary>
    /// Each cycle is 3 s left at 0.4, a 3 s stop, 3 s right at 0.4 and another 3 s stop. The
    /// 1.2-unit legs cancel, so the spider ends where it began.
    /// </summary>
    private IEnumerator WalkPingpong()
    {
        while (true)
        {
            transform.eulerAngles = Vector3.zero;
            animator.SetFloat("Hor", -1);
            velocity = Vector2.left * 0.4f;
            yield return new WaitForSeconds(3.0f);

            velocity = Vector2.zero;
            animator.SetFloat("Hor", 0);
            yield return new WaitForSeconds(3.0f);

            transform.eulerAngles = Vector3.up * 180;
            animator.SetFloat("Hor", 1);
            velocity = Vector2.right * 0.4f;
            yield return new WaitForSeconds(3.0f);

            velocity = Vector2.zero;
            animator.SetFloat("Hor", 0);
            yield return new WaitForSeconds(3.0f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            StopCoroutine("GoBackJudge");
            StopCoroutine("WalkPingpong");
            // The chase uses a unit vector, 1 unit per second, which is faster than the patrol.
            velocity = transform.position.x > collision.transform.position.x ? Vector2.left : Vector2.right;
            // The rotation only turns the sprite; Update moves in world space.
            transform.eulerAngles = velocity == Vector2.left ? Vector3.zero : Vector3.up * 180;
            animator.SetFloat("Hor", velocity == Vector2.left ? -1 : 1);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            // Heads back toward the start at 0.5: with the origin at x 5 and the spider at x 7, it
            // moves left.
            velocity = transform.position.x > originPoint.x ? Vector2.left * 0.5f : Vector2.right * 0.5f;
            transform.eulerAngles = velocity.x < 0 ? Vector3.zero : Vector3.up * 180;
            animator.SetFloat("Hor", velocity.x < 0 ? -1 : 1);
            StartCoroutine("GoBackJudge");
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag.Equals("Player"))
        {
            StopCoroutine("GoBackJudge");
            // Contact also cancels the walk home, so the spider stays still until the player's
            // next trigger entry or exit.
            velocity = Vector2.zero;
            collision.transform.GetComponent<IHealth>().TakeAttack(1.0f);
            //弹开
            collision.transform.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 3f);
        }
    }

    private void Update()
    {
        transform.Translate(velocity * Time.deltaTime, Space.World);
    }

    private IEnumerator GoBackJudge()
    {
        // Distance to the start point is measured in 2D. Once within 0.8 units, the patrol
        // restarts from wherever the spider stopped.
        while (Vector2.Distance(originPoint, transform.position) > 0.8f)
        {
            yield return null;
        }
        StartCoroutine("WalkPingpong");
    }

    public void Die()
    {
        animator.SetTrigger("Die");
        AudioManager.PlaySoundEffect(dieSound, 0.3f);
        Destroy(gameObject, 2f);
    }

    public void OnBeAttack()
    {
        animator.SetTrigger("beAttack");
        AudioManager.PlaySoundEffect(beAttackSound);
    }
}
