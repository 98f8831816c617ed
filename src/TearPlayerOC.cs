/*
 * Player character driven by input callbacks. Move callbacks set a velocity that Update applies as
 * speed times velocity, jumps use Rigidbody2D impulses limited to two until landing, and attacks
 * spawn bullets with a cooldown. As the IHealthAct of its health component, it blinks on hits. On
 * death it turns static, fades out and opens the death panel, and Revive undoes those changes. The
 * isDead flag blocks input while dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TearPlayerOC : Role, IOperateTargetRole, IHealthAct
{
    public GameObject bulletPrefab;
    public Animator animator;
    private Rigidbody2D rig;

    private Vector2 towards = Vector2.right;
    public Transform bulletPosLeft;
    public Transform bulletPosRight;

    public Transform vapour;

    public PolygonCollider2D polygonCollider;

    public SpriteRenderer sprite;
    #region Sprite
    [Header("Sprites")]
    public Sprite leftSprite;
    public Sprite rightSprite;
    public Sprite attackLeftSprite;
    public Sprite attackRightSprite;
    #endregion

    #region sound
    [Header("Sounds")]
    public AudioClip jumpSound;
    public AudioClip beAttackSound;
    public AudioClip attackSound;
    #endregion


    public float speed = 2;
    private Vector2 velocity = Vector2.zero;
    public float jumpForce = 30;
    public float attackInterval = 0.35f;
    #region state
    
    private bool isAttacking;
    private bool isDead;
    /// <summary>
    /// Counts jumps since the last landing; OnJump allows two.
    /// </summary>
    private byte jumpCount;
    #endregion


    protected TearPlayerOC() : base(RoleType.Tear)
    {
    }


    private void Awake()
    {
        // The components and the left muzzle, right muzzle and vapour children (indices 0, 1, 2)
        // are fetched here and replace inspector values, so the child order must stay the same.
        animator = GetComponent<Animator>();

        sprite = GetComponent<SpriteRenderer>();
        rig = GetComponent<Rigidbody2D>();

        bulletPosLeft = transform.GetChild(0);
        bulletPosRight = transform.GetChild(1);

        vapour = transform.GetChild(2);
    }

    private void Update()
    {
        transform.Translate(velocity * speed * Time.deltaTime);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering a Land or Enemy trigger resets the jump count, so standing on an enemy also
        // restores the double jump.
        if (collision.tag.Equals("Land") || collision.tag.Equals("Enemy"))
        {
            jumpCount = 0;
        }
    }

    public void OnBeAttack()
    {
        // Each hit lowers alpha by 0.25 from its current value: 1 becomes 0.75, and the next hit
        // makes it 0.5. OnFullHP resets it to white.
        StartCoroutine(Twinkle(sprite.color.a, sprite.color.a - 0.25f));
        AudioManager.PlaySoundEffect(beAttackSound);
    }

    private IEnumerator AttackInterval()
    {
        yield return new WaitForSeconds(attackInterval);
        isAttacking = false;
        sprite.sprite = towards == Vector2.right ? rightSprite : leftSprite;
    }

    /// <summary>
    /// Toggles count times between the target and previous alpha, duration seconds each, and ends
    /// on the target, so the default blink lasts 0.6 s.
    /// </summary>
    private IEnumerator Twinkle(float preAlpha, float targetAlpha, int count = 2, float duration = 0.15f)
    {
        Color pre = new Color(sprite.color.r, sprite.color.g, sprite.color.b, preAlpha);
        Color target = new Color(sprite.color.r, sprite.color.g, sprite.color.b, targetAlpha);
        Debug.Log("Twinkle Coroutine");
        for (int i = 0; i < count; i++)
        {
            sprite.color = target;
            yield return new WaitForSeconds(duration);
            sprite.color = pre;
            yield return new WaitForSeconds(duration);
        }
        sprite.color = target;
    }

    private IEnumerator Dissipate(float startAlpha, float duration)
    {
        // Alpha falls by startAlpha over duration: 1 over 2 s drops 0.5 per second. It is clamped
        // at 0, which ends the loop.
        float offset = startAlpha / duration;
        Color color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, startAlpha);
        sprite.color = color;
        while (sprite.color.a > 0)
        {
            float temp = color.a - offset * Time.deltaTime;
            color.a = temp < 0 ? 0 : temp;
            sprite.color = color;
            yield return null;
        }
    }

    public void OnFullHP()
    {
        sprite.color = Color.white;
    }

    public void Die()
    {
        isDead = true;
        // A static body with a trigger collider keeps physics from moving or pushing the dead
        // player.
        rig.bodyType = RigidbodyType2D.Static;
        velocity = Vector2.zero;
        rig.velocity = Vector2.zero;
        polygonCollider.isTrigger = true;
        StartCoroutine(Dissipate(sprite.color.a, 2f));
        StartCoroutine(ShowDeadPanel());
        vapour.gameObject.SetActive(true);
    }

    private IEnumerator ShowDeadPanel()
    {
        // The wait uses real time, so the panel still appears when time scale is 0.
        yield return new WaitForSecondsRealtime(2f);
        UIController.Instance.ShowNewPanel("Prefabs/DeadPanel", ShowPanelType.Clear);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (isDead)
        {
            return;
        }

        if (collision.transform.tag.Equals("Enemy"))
        {

            // An enemy to the right plays repelLeft, and one to the left plays repelRight.
            animator.SetTrigger(collision.transform.position.x > transform.position.x ? "repelLeft" : "repelRight");
        }
        
    }

    public void Revive(Vector3 pos = default)
    {
        // Passing no position keeps the player where it died; passing (0,0,0) is treated the same
        // way.
        if(pos != default)
        {
            transform.position = pos;
        }
        isDead = false;
        animator.Play("Idle");
        polygonCollider.isTrigger = false;
        sprite.color = Color.white;
        rig.bodyType = RigidbodyType2D.Dynamic;
        vapour.gameObject.SetActive(false);
    }

    public void OnStartLeftMove()
    {
        if (isDead)
        {
            return;
        }
        animator.SetBool("Walk", true);
        velocity = Vector2.left;
        towards = Vector2.left;
        sprite.sprite = leftSprite;
    }

    public void OnStartRightMove()
    {
        if (isDead)
        {
            return;
        }
        animator.SetBool("Walk", true);
        velocity = Vector2.right;
        towards = Vector2.right;
        sprite.sprite = rightSprite;
    }

    public void OnStopLeftMove()
    {
        if (isDead)
        {
            return;
        }
        // Stopping either direction zeroes velocity, whichever way the player is moving.
        animator.SetBool("Walk", false);
        velocity = Vector2.zero;
    }

    public void OnStopRightMove()
    {
        if (isDead)
        {
            return;
        }
        animator.SetBool("Walk", false);
        velocity = Vector2.zero;
    }

    public void OnJump()
    {
        if (jumpCount >= 2 || isDead)
        {
            return;
        }
        // Vertical velocity is cleared first, so the second jump reaches the same height even
        // while falling.
        rig.velocity = new Vector2(rig.velocity.x, 0);
        rig.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
        jumpCount++;

        //sound
        AudioManager.PlaySoundEffect(jumpSound, 0.28f);
    }

    public void OnAttack()
    {
        if (isAttacking || isDead)
        {
            return;
        }

        isAttacking = true;

        // The attack sprite shows until AttackInterval restores the facing sprite after
        // attackInterval seconds, which also ends the cooldown.
        sprite.sprite = towards == Vector2.right ? attackRightSprite : attackLeftSprite;

        GameObject bullet = Instantiate(bulletPrefab, towards == Vector2.left ? bulletPosLeft.position : bulletPosRight.position, Quaternion.identity);
        Bullet bu = bullet.GetComponent<Bullet>();
        bu.SetDirection(towards);
        bu.targetTag = "Enemy";
        bu.selfTag = gameObject.tag;
        bu.damage = 1f;

        //sound
        AudioManager.PlaySoundEffect(attackSound, 0.25f);
        StartCoroutine(AttackInterval());
    }

    public void UseGood(GoodPC good)
    {
        good.GainFunc.Invoke();
    }

    public void OnRepelStart()
    {
        // Speed 0 stops input movement during the repel. OnRepelEnd sets it back to 2, not to any
        // inspector value.
        speed = 0;
    }

    public void OnRepelEnd()
    {
        speed = 2f;
    }
}
