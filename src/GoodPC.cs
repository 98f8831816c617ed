/*
 * A spinning pickup that carries a GoodType and a UnityEvent. When the player enters its trigger,
 * it passes itself to TearPlayerOC.UseGood, which invokes the event, and is then destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Gain + Good = GoodPC
/// </summary>
public class GoodPC : MonoBehaviour
{
    [SerializeField]
    private GoodType type;

    private UnityEvent gainFunc;

    public float AngularSpeed = 60f;

    public UnityEvent GainFunc => gainFunc;

    public GoodType Type => type;



    private void Awake()
    {
        gainFunc = new UnityEvent();
    }

    /// <summary>
    /// Each call adds another listener, so two calls run both gains on pickup. The event is created
    /// in Awake, so this must run after Awake.
    /// </summary>
    public void SetTypeAndGain(GoodType type, UnityAction gain)
    {
        this.type = type;
        gainFunc.AddListener(gain);
    }

    private void Update()
    {
        transform.Rotate(Vector3.up * AngularSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            collision.GetComponent<TearPlayerOC>().UseGood(this);
            Destroy(gameObject);
        }
    }
}
