/*
 * A boss spider that starts acting once the player enters its trigger. It turns to face the player
 * and then, every three seconds, runs one of Jump, Attack or Walk chosen at random. These actions
 * only set animator parameters and the velocity that Update applies each frame. OnJump and
 * CobwebFire do the physical jump and the volley, and isAttacking throttles the volley. On death a
 * Small spider spawns a key item and a Big one opens the win panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossSpiderC : Role, IHealthAct
{
    public enum SizeType{
        Big,
        Small
    }
    public SizeType sizeType;
    public Transform pos;
    public GameObject cobwebPrefab;
    Vector2 velocity = Vector2.zero;

    public Rigidbody2D rig;
    public Animator animator;

    public AudioClip cloudSound, beAttackSound, dieSound;

    bool isAttacking = false;
    float attackInterval = 2;

    delegate void act();
    act[] acts;

    protected BossSpiderC() : base(RoleType.Monster) { }

    private void Awake()
    {
        animator = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();
        // The array order does not matter, because Act picks an index uniformly from the whole
        // array.
        acts = new act[]{ Jump, Attack, Walk };
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            // With zero rotation, -transform.right points to world left, and a 180 degree yaw
            // flips it to world right, so Walk heads toward the side where the player entered.
            transform.eulerAngles = (collision.transform.position.x < transform.position.x) ? Vector3.zero : Vector3.up * 180;
            
            AudioManager.PlaySoundEffect(cloudSound, 1, transform.position);
            // Stopping first means a second entry restarts the loop instead of running two loops
            // at once. The string form is needed so that StopCoroutine can find the coroutine
            // started by name.
            StopCoroutine("Act");
            StartCoroutine("Act");
        }
    }

    IEnumerator Act(){
        while(true){
            // The int overload excludes the maximum, so the index is 0, 1 or 2.
            int random = Random.Range(0, acts.Length);
            acts[random]();
            yield return new WaitForSeconds(3);
        }
    }

    void Jump(){
        animator.SetBool("Walk", false);
        velocity = Vector2.zero;
        animator.SetTrigger("jump");
    }

    void Attack(){
        animator.SetTrigger("Attack");
    }

    void Walk(){
        animator.SetBool("Walk", true);
        velocity = -transform.right.normalized;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag.Equals("Player"))
        {
            collision.transform.GetComponent<IHealth>().TakeAttack(1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(velocity * Time.deltaTime, Space.World);
    }

    public void CobwebFire()
    {
        // Any call within attackInterval (2 s) of the last volley is ignored until the
        // AttackInterval coroutine clears the flag.
        if (isAttacking) return;
        isAttacking = true;
        for (int i = 0; i < 2; i++)
        {
            var tempGo = Instantiate(cobwebPrefab, pos.position, Quaternion.identity);
            Bullet b = tempGo.GetComponent<Bullet>();
            b.damage = 1;
            b.targetTag = "Player";
            b.selfTag = gameObject.tag;
            b.force = 5;
            // rotation.y is the quaternion component, which is nonzero after the 180 degree yaw.
            // This flips the sign of the 30 to 60 degree tilt so that both cobwebs arc upward.
            // Facing left, (-1,0) turned by -45 degrees becomes about (-0.71, 0.71).
            b.SetDirection(Quaternion.Euler(Vector3.forward * Random.Range(transform.rotation.y != 0? 30 : - 30, transform.rotation.y != 0 ? 60 : -60)) * - transform.right);
        }

        StartCoroutine(AttackInterval());
    }

    IEnumerator AttackInterval()
    {
        yield return new WaitForSeconds(attackInterval);   // 自由攻击间隔  // 攻击间隔只能这样实现，因为 他的动画事件是在inspector面板中设置的
        isAttacking = false;
    }

    public void OnJump(){
        // The impulse of 8 lifts the body, then 5 units of velocity are added along -right, so the
        // leap goes toward the facing side.
        rig.AddForce(Vector2.up * 8, ForceMode2D.Impulse);
        rig.velocity -= (Vector2)transform.right.normalized * 5;
    }

    public void Die()
    {
        animator.SetTrigger("Die");
        AudioManager.PlaySoundEffect(dieSound, 0.3f);
        Destroy(gameObject, 3);
        // Win is invoked after 2 s, before the 3 s Destroy removes the object; destroying a
        // MonoBehaviour cancels its pending Invoke calls.
        if(sizeType == SizeType.Small){
            LvController.Instance.CreateKeyGood(transform.position, new string[]{"InteractionGround1", "InteractPlank1"});
        }else
            Invoke("Win", 2f);
    }

    private void Win(){
        UIController.Instance.ShowNewPanel("Prefabs/WinPanel", ShowPanelType.Clear);
    }

    public void OnBeAttack()
    {
        animator.SetTrigger("beAttack");
        AudioManager.PlaySoundEffect(beAttackSound);
    }
}
