/*
 * Boss behaviour: once the player enters its trigger, it widens its box collider and starts a loop
 * that fires one randomly chosen attack animation trigger every ten seconds. Move snaps the boss
 * to whichever of six fixed points is nearest the player along x. Hits and death reported by the
 * health component play animator triggers. Death also opens the win panel and hides the boss after
 * two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaberPC : MonoBehaviour, IHealthAct
{
    public Transform My;
    public Transform Play;
    public Animator AttackAll;
    public BoxCollider2D my;


    Vector3 A = new Vector3(135, -87, 0);
    Vector3 B = new Vector3(129, -87, 0);
    Vector3 C = new Vector3(117, -87, 0);
    Vector3 D = new Vector3(107, -87, 0);
    Vector3 E = new Vector3(100, -87, 0);
    Vector3 F = new Vector3(86, -87, 0);

    private delegate void AttackAct();
    private AttackAct[] attacks;

    public void Move()
    {
        // Only x is compared; the player's y and z are ignored.
        float[] distances = {Mathf.Abs(A.x-Play.position.x),
            Mathf.Abs(B.x-Play.position.x),
            Mathf.Abs(C.x-Play.position.x),
            Mathf.Abs(D.x-Play.position.x),
            Mathf.Abs(E.x-Play.position.x),
            Mathf.Abs(F.x-Play.position.x)};

        float minDistance = distances[0];
        int nearest = 0;
        // The strict less-than keeps the earlier point on a tie. A player at x 120 gives distances
        // 15, 9, 3, 13, 20 and 34, so C at 117 is chosen.
        for (int p = 1; p < distances.Length; p++)
        {
            if (distances[p] < minDistance)
            {
                minDistance = distances[p];
                nearest = p;
            }
        }


        switch (nearest)
        {
            case 0:
                My.position = A;
                break;
            case 1:
                My.position = B;
                break;
            case 2:
                My.position = C;
                break;
            case 3:
                My.position = D;
                break;
            case 4:
                My.position = E;
                break;
            case 5:
                My.position = F;
                break;
        }
    }
        private void Attack()
    {
        AttackAll.SetTrigger("attack1");
    }

    private void Attack2()
    {
        AttackAll.SetTrigger("attack2");
    }
    private void Attack3()
    {
        AttackAll.SetTrigger("attack3");
    }

    private void Awake()
    {
        // Attack and Attack3 appear twice, so they are drawn more often than Attack2.
        attacks = new AttackAct[] { Attack, Attack2, Attack3, Attack, Attack3 };
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            my.size = new Vector2(1000, 87);
            // Started by name, so a second entry restarts the one loop instead of adding another.
            StopCoroutine("Behavior");
            StartCoroutine("Behavior");
        }
    }

    private IEnumerator Behavior()
    {
        while (true)
        {
            // Int Range excludes the top, so the index is 0 to 4 over the five entries.
            int index = UnityEngine.Random.Range(0, attacks.Length);
            attacks[index]();
            Debug.Log(index);
            yield return new WaitForSeconds(10f);
        }
    }

    public void OnBeAttack()
    {
        Debug.Log("AttackAll.SetTrigger(beAttack)");
        AttackAll.SetTrigger("beAttack");
    }

    

    



    public void Die()
    {
        AttackAll.SetTrigger("die");
        UIController.Instance.ShowNewPanel("Prefabs/WinPanel", ShowPanelType.Clear);
        // Die1 runs by name after 2 seconds, so the die animation has that long before My is
        // deactivated.
        Invoke("Die1",2f);
    }

    private void Die1()
    {
        My.gameObject.SetActive(false);
    }
}
