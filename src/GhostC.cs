/*
 * Patrols a ghost left and right, swapping direction every three seconds, while Update moves it at
 * speed 2 in world space. Touching the player deals 1 damage through IHealth. While the player
 * stays inside its trigger, a second coroutine repeats the ghost sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostC : MonoBehaviour
{
    public enum StartDir
    {
        Left,
        Right
    }

    /// <summary>
    /// Picks the first leg: Right moves right first with the sprite turned 180 degrees about y, and
    /// Left moves left first unturned.
    /// </summary>
    public StartDir dir;
    public AudioClip ghostSound;

    private float speed = 2.0f;
    private Vector2 direction = Vector2.zero;

    private void Start()
    {
        StartCoroutine(WalkPingpong());
    }

    private IEnumerator PlaySound()
    {
        while(true)
        {
            AudioManager.PlaySoundEffect(ghostSound);
            // The pause lies between one and two clip lengths, so a 1.5 s clip repeats every 1.5
            // to 3 s.
            yield return new WaitForSeconds(Random.Range(ghostSound.length, 2 * ghostSound.length));
        }
    }

    private IEnumerator WalkPingpong()
    {
        while (true)
        {
            transform.eulerAngles = dir == StartDir.Right ? Vector3.up * 180 : Vector3.zero;
            direction = dir == StartDir.Right ? Vector2.right : Vector2.left;
            yield return new WaitForSeconds(3.0f);
            transform.eulerAngles = dir == StartDir.Right ? Vector3.zero : Vector3.up * 180;
            direction = dir == StartDir.Right ? Vector2.left : Vector2.right;
            yield return new WaitForSeconds(3.0f);
        }
    }

    private void Update()
    {
        // Moves in world space; the rotation set in WalkPingpong only turns the sprite.
        transform.Translate(direction * speed * Time.deltaTime, Space.World);

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag.Equals("Player"))
        {
            collision.transform.GetComponent<IHealth>().TakeAttack(1.0f);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            // Started by name so that StopCoroutine("PlaySound") on exit can stop it.
            StartCoroutine("PlaySound");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            StopCoroutine("PlaySound");
        }
    }
}
