/*
 * Relays the trigger and collision messages Unity sends to this object as C# events, each passing
 * the object and the other collider or collision; Get finds or adds the component, so any script
 * can subscribe through it. Triggers have enter, stay and exit events, while collisions have enter
 * and exit only; a message with no subscriber is dropped.
 */
using UnityEngine;

/// <summary>
/// Turns an object's own contact messages into events that other scripts can listen to.
/// </summary>
public class Collider2DEvent : MonoBehaviour
{
    public event System.Action<GameObject, Collider2D> Event_TriggerEnter2D;
    public event System.Action<GameObject, Collider2D> Event_TriggerStay2D;
    public event System.Action<GameObject, Collider2D> Event_TriggerExit2D;
    public event System.Action<GameObject, Collision2D> Event_ColliderEnter2D;
    public event System.Action<GameObject, Collision2D> Event_ColliderExit2D;

    /// <summary>
    /// Reusing an existing component keeps one set of events per object; a second component would
    /// split the subscribers between the two.
    /// </summary>
    public static Collider2DEvent Get(GameObject go)
    {
        Collider2DEvent listener = go.GetComponent<Collider2DEvent>();
        if (listener == null)
        {
            listener = go.AddComponent<Collider2DEvent>();
        }
        return listener;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Event_TriggerEnter2D != null) Event_TriggerEnter2D(gameObject, other);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (Event_TriggerStay2D != null) Event_TriggerStay2D(gameObject, other);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (Event_TriggerExit2D != null) Event_TriggerExit2D(gameObject, other);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (Event_ColliderEnter2D != null) Event_ColliderEnter2D(gameObject, other);
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (Event_ColliderExit2D != null) Event_ColliderExit2D(gameObject, other);
    }
}
