using UnityEngine;

/// <summary>
/// Buoyancy: while inside a trigger tagged Water, the body is pushed up in proportion to its mass.
/// </summary>
public class FloatingObject : MonoBehaviour
{
    public float Buoyancy = 20;

    private Rigidbody2D mBody;
    private int mWaterCount;

    private void Start()
    {
        mBody = GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(TagManager.Water)) mWaterCount++;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(TagManager.Water)) mWaterCount--;
    }

    private void FixedUpdate()
    {
        if (mWaterCount > 0)
        {
            mBody.AddForce(Vector2.up * Buoyancy * mBody.mass);
        }
    }
}
