/*
 * A respawning life pickup: touching it refills the player's life, hides the Life object and,
 * after a delay, shows it again at one of six fixed points.
 */
using UnityEngine;

public class LifeGoodPC : MonoBehaviour
{
    public GameObject Life;
    Vector3[] Position;



    Vector3 A = new Vector3(138, -85, 0);
    Vector3 B = new Vector3(132, -85, 0);
    Vector3 C = new Vector3(126, -85, 0);
    Vector3 D = new Vector3(110, -85, 0);
    Vector3 E = new Vector3(104, -85, 0);
    Vector3 F = new Vector3(98, -85, 0);

    private bool Exsit = true;

    private void Awake() {
        Position = new Vector3[] {A,B,C,D,E,F};
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            LvController.Instance.LifeFull();
            Life.SetActive(false);
            Exsit = false;
            // Random.Range with ints excludes the top, so the delay is 2, 3 or 4 seconds.
            Invoke("Effect",Random.Range(2,5));
        }
    }

    private void Effect()
    {
        if(Exsit == false)
        {
            Life.SetActive(true);
            // The index runs from 0 to 5, so the same spot can come up twice in a row.
            int number = Random.Range(0, Position.Length);
            Life.transform.position = Position[number];
            Exsit = true;
        }
    }
}
