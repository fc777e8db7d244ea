/*
 * Scrolls each cloud right at Smooth units per second every physics step. Once a cloud's local x
 * passes RightBorder, it is moved back to LeftBorder with its y and z kept, so the clouds loop
 * endlessly.
 */
using UnityEngine;

public class TruckCloudMove : MonoBehaviour
{
    public float LeftBorder;

    public float RightBorder;

    public Transform[] Clouds;

    public float Smooth = 0.5f;

    private void FixedUpdate()
    {
        for (int i = 0; i < Clouds.Length; i++)
        {
            Clouds[i].Translate(Vector2.right * Smooth * Time.fixedDeltaTime);
            if (Clouds[i].transform.localPosition.x > RightBorder)
            {
                Clouds[i].transform.localPosition = new Vector3(LeftBorder, Clouds[i].transform.localPosition.y, Clouds[i].transform.localPosition.z);
            }
        }
    }
}
