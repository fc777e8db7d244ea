using UnityEngine;

/// <summary>
/// Moves its object with a drag: the drag in screen pixels is turned into world units of the main
/// camera and scaled by _DragScale on each axis.
/// </summary>
public class DragObject : MonoBehaviour
{
    public Vector3 _DragScale = Vector3.one;

    private void OnDrag(Vector2 delta)
    {
        float unitsPerPixel = Camera.main.orthographicSize * 2 / Screen.height;
        transform.position += Vector3.Scale(new Vector3(delta.x, delta.y, 0) * unitsPerPixel, _DragScale);
    }
}
