/*
 * The player character, driven by on-screen button callbacks. A held direction runs a coroutine
 * that moves the body each frame; on release that coroutine stops, and "Hor" resets only if the
 * other button is not held. Attack spawns a bullet from the child point on the facing side,
 * throttled by isAttacking, and jump allows two jumps until a Land or Enemy trigger is touched.
 * Die freezes the body and fades the sprite, OnEndDie schedules the die panel, and Revive undoes
 * the freeze. isDead blocks actions but not the recording of button state.
 */
using System.Collections;
using UnityEngine;
public class RainDropC : MonoBehaviour, IHealthAct
{
    public float speed = 2f;
    public float jumpForce = 30f;
    public float attackInterval = 0.35f;
    Vector2 towards = Vector2.right;
    bool isAttacking = false, isDead = false;
    byte jumpCount = 0;
    public GameObject bulletPrefab;

    public Animator animator;
    Rigidbody2D rig;
    public SpriteRenderer sprite;
    Transform bulletPosLeft, bulletPosRight;
    public PolygonCollider2D polygonCollider;
    public AudioClip jumpSound, beAttackSound, attackSound;
    void Awake()
    {
        animator = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        rig = GetComponent<Rigidbody2D>();
        // Child 0 must be the left muzzle point and child 1 the right one; changing the child
        // order swaps the sides bullets come from.
        bulletPosLeft = transform.GetChild(0);
        bulletPosRight = transform.GetChild(1);
    }

    #region 运动
    public bool LeftButtonIsDown;
    public bool RightButtonIsDown;

    public void OnLeftBtnDown()
    {
        // The flag is set before the isDead check, so the held state stays correct across death
        // and revive.
        LeftButtonIsDown = true;
        if (isDead) return;

        animator.SetFloat("Hor", -1);
        // The coroutine is started by name so that OnLeftBtnUp can stop it with the same string.
        StartCoroutine("WalkLeft");
        towards = Vector2.left;
    }

    public void OnLeftBtnUp()
    {
        LeftButtonIsDown = false;
        if (isDead) return;

        StopCoroutine("WalkLeft");
        // With both buttons held, releasing left leaves WalkRight running, so "Hor" stays at 1.
        if (RightButtonIsDown)
        {
            return;
        }

        animator.SetFloat("Hor", 0);
    }

    public void OnRightBtnDown()
    {
        RightButtonIsDown = true;
        if(isDead) return;

        animator.SetFloat("Hor", 1);
        StartCoroutine("WalkRight");
        towards = Vector2.right;
    }

    public void OnRightBtnUp()
    {
        RightButtonIsDown = false;
        if (isDead) return;

        StopCoroutine("WalkRight");
        if (LeftButtonIsDown)
        {
            return;
        }

        animator.SetFloat("Hor", 0);
    }

    IEnumerator WalkLeft()
    {
        while (true)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime, Space.World);
            yield return null;
        }
    }

    IEnumerator WalkRight()
    {
        while (true)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime, Space.World);
            yield return null;
        }
    }
    #endregion

    #region 战斗
    public void OnAttackBtnDown()
    {
        if (isAttacking || isDead)
            return;

        isAttacking = true;

        animator.SetTrigger("Attack");
        // Any facing other than Vector2.left uses the right point, so the default facing of right
        // fires from the right.
        Transform pos = towards == Vector2.left ? bulletPosLeft : bulletPosRight;

        var bullet = Instantiate(bulletPrefab, pos.position, Quaternion.identity);
        Bullet b = bullet.GetComponent<Bullet>();
        // Instantiate has already run Bullet's Awake, so its rigidbody is set and the impulse can
        // be applied at once.
        b.SetDirection(towards);
        b.targetTag = "Enemy";
        b.selfTag = gameObject.tag; // 自己的tag
        b.damage = 1;

        AudioManager.PlaySoundEffect(attackSound, 0.25f);
        StartCoroutine(AttackInterval());
    }
    #endregion

    #region 跳跃
    public void OnJumpBtnDown()
    {
        // The count is reset only by OnTriggerEnter2D, so the cap of 2 allows one extra jump in
        // the air.
        if (jumpCount >= 2 || isDead) return;

        // Clearing the vertical speed first gives the second jump the same height whether the body
        // is rising or falling.
        rig.velocity = new Vector2(rig.velocity.x, 0);
        rig.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);

        jumpCount += 1;
        AudioManager.PlaySoundEffect(jumpSound, 0.28f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Land") || collision.tag.Equals("Enemy"))
        {
            jumpCount = 0;
        }else if (collision.transform.tag.Equals("revive")){
            // The name of the revive trigger is the checkpoint index and must parse as an int.
            Lv1Control.Instance.ReviveIndex = int.Parse(collision.gameObject.name);
        }
    }
    #endregion

    #region 错误
    IEnumerator AttackInterval()
    {
        yield return new WaitForSeconds(attackInterval);   // 自由攻击间隔
        isAttacking = false;
    }

    public void OnBeAttack()
    {
        StopCoroutine("WalkLeft");
        StopCoroutine("WalkRight");
        
        // The sprite flickers between its current alpha and 0.25 less, and then stays at the lower
        // value. For example, alpha 1 ends at 0.75, and a second hit starts from 0.75 and ends at
        // 0.5.
        StartCoroutine(Twinkle(sprite.color.a, sprite.color.a - 0.25f, 2));
        AudioManager.PlaySoundEffect(beAttackSound);
    }

    IEnumerator Twinkle(float preAlpha, float targetAlpha, int count = 2, float duration = 0.15f)
    {
        Color pre = new Color(sprite.color.r, sprite.color.g, sprite.color.b, preAlpha);
        Color target = new Color(sprite.color.r, sprite.color.g, sprite.color.b, targetAlpha);
        Debug.Log("Twinkle Coroutine");
        // The post-decrement runs the body count times; with the defaults that is 2 × 2 × 0.15 =
        // 0.6 s of flicker.
        while (count-- > 0)
        {
            sprite.color = target;
            yield return new WaitForSeconds(duration);
            sprite.color = pre;
            yield return new WaitForSeconds(duration);
        }

        sprite.color = target;

    }

    IEnumerator Dissipate(float startAlpha, float duration)
    {
        // offset is alpha lost per second; a start of 1 over 2 s fades at 0.5 per second.
        float offset = startAlpha / duration;
        Color tempColor = new Color(sprite.color.r, sprite.color.g, sprite.color.b, startAlpha);
        sprite.color = tempColor;
        while (sprite.color.a > 0f)
        {
            // The subtraction happens inside the condition, and the result is clamped to 0 so the
            // loop's a > 0 test ends.
            tempColor.a = ((tempColor.a -= offset * Time.deltaTime)) < 0 ? 0 : tempColor.a;
            sprite.color = tempColor;
            yield return null;
        }
    }

    public void Die()
    {
        StopCoroutine("WalkLeft");
        StopCoroutine("WalkRight");
        isDead = true;
        animator.SetTrigger("Die");
        // A static body stops falling and pushing, and the trigger collider lets other bodies pass
        // through the corpse.
        rig.bodyType = RigidbodyType2D.Static;
        rig.velocity = Vector2.zero;
        polygonCollider.isTrigger = true;
        StartCoroutine(Dissipate(sprite.color.a, 2));
    }

    public void OnEndDie()
    {
        // The die panel appears two seconds after this call.
        Invoke("ShowDiePanel", 2);
    }

    void ShowDiePanel()
    {
        Lv1ViewC.Instance.ShowDiePanel();
    }

    void Update(){
        if(Input.GetKeyDown(KeyCode.P)){
            OnBeAttack();
        }
    }

    #endregion

    #region Collider2D

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (isDead)
        {
            return;
        }

        if (collision.transform.tag.Equals("Enemy"))
        {
            // An enemy on the right triggers "repelLeft", so the player is knocked away from it.
            animator.SetTrigger(collision.transform.position.x > transform.position.x ? "repelLeft" : "repelRight");

        }else if(collision.transform.tag.Equals("door")){
            Lv1Control.Instance.GoToNextLayer();
        }
    }


    #endregion


    #region 复活
    public void Revive()
    {
        this.isDead = false;
        // Playing the state directly skips whatever transition the Die trigger left pending.
        // Revive restores the collider and dynamic body that Die changed.
        animator.Play("IdleRight");
        polygonCollider.isTrigger = false;
        rig.bodyType = RigidbodyType2D.Dynamic;
    }
    #endregion
}
