/*
 * When a Player-tagged object collides, droper starts sliding down and ci starts sliding up.
 * Update moves each at 3 units per second until it reaches its limit (local y -10 for droper, 5
 * for ci), clamps it there and clears its flag.
 */
using UnityEngine;

public class DorpC : MonoBehaviour
{

    public Transform droper;
    public Transform ci;

    public bool canmove;
    public bool cii;
    float speed = 3;

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.transform.tag.Equals("Player"))
        {
            // Each flag is set only while its object is short of its limit, so a collision after
            // the object has arrived does not start it again.
            if (droper.localPosition.y > -10)
            {
                canmove = true;
            }
            if (ci.localPosition.y < 5)
            {
                cii = true;
            }
        }
    }
    private void Update()
    {
        if (canmove)
        {
            droper.Translate(Vector3.down * speed * Time.deltaTime);
            if (droper.localPosition.y <= -10)
            {
                droper.localPosition = new Vector3(droper.localPosition.x, -10, droper.localPosition.z);
                canmove = false;
            }

        }
        if (cii)
        {
            ci.Translate(Vector3.up * speed * Time.deltaTime);
            if (ci.localPosition.y >= 5)
            {
                ci.localPosition = new Vector3(ci.localPosition.x, 5, ci.localPosition.z);
                cii = false;
            }

        }
    }

}
