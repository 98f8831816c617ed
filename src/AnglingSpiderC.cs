/*
 * A stationary monster that shoots a gossamer bullet at the player while the player stays inside
 * its trigger, at most once every attackInterval seconds. Update only counts timer up to the
 * interval, and OnTriggerStay2D fires and sets it back to zero, so the two methods share timer as
 * the cooldown. Entering the trigger freezes the parent's animator and leaving resumes it. Die and
 * OnBeAttack react to health events; the animator and the object that gets destroyed both live on
 * the parent.
 */
using UnityEngine;
public class AnglingSpiderC : Role, IHealthAct
{
   
    Animator animator;
    float attackInterval = 1.5f, timer = 0;
    public GameObject gossamerPrefab;
    public AudioClip beAttackSound;
    public CircleCollider2D circleCollider;

    protected AnglingSpiderC() : base(RoleType.Monster) { }
    private void Awake()
    {
        // The animator sits on the parent object, so any parent without an Animator leaves this
        // null.
        animator = transform.parent.GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        if (timer < attackInterval)   // 间隔是否到了 
        {
            timer += Time.deltaTime;
            return;
        }
    }

    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player")){
            animator.speed = 0;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.tag.Equals("Player"))
        {
            animator.speed = 1;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player") && timer >= attackInterval){
            Fire(collision.transform.position);
            timer = 0;
        }
    }

    void Fire(Vector2 pos)
    {
        // The angle is Atan2 of the offset from target to self, measured from the vertical and
        // applied about -z; for a target straight below, Atan2(0, positive) is 0 and the bullet
        // keeps its default rotation.
        var bullet = Instantiate(gossamerPrefab, transform.position, Quaternion.Euler(Vector3.back * Mathf.Atan2(transform.position.x - pos.x, transform.position.y - pos.y) * Mathf.Rad2Deg));
        Bullet b = bullet.GetComponent<Bullet>();
        b.targetTag = "Player";
        b.damage = 1;
        b.selfTag = gameObject.tag;
        // The offset is not normalized, and Bullet multiplies it by force, so a player farther
        // away gets a faster bullet.
        b.SetDirection(pos - (Vector2)transform.position);

    }

    #region //生命

    public void Die()
    {
        // A default Rigidbody2D is dynamic with gravity, so the body drops while the collider is
        // off, until the parent is destroyed two seconds later.
        gameObject.AddComponent<Rigidbody2D>();
        transform.parent.GetComponent<Animator>().enabled = false;
        circleCollider.enabled = false;
        Destroy(transform.parent.gameObject, 2);
    }

    public void OnBeAttack()
    {
        animator.SetTrigger("beAttack");
        
        AudioManager.PlaySoundEffect(beAttackSound);
    }

    #endregion
}
