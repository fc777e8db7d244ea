// Stand-ins for NGUI's UITexture, UIDragDropItem and UI2DSpriteAnimation (not NGUI): the fields the
// game sets, and a drag item that follows the drag.
using UnityEngine;

[System.Serializable]
public class AnchorPoint
{
    public Transform target;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
    public int depth;
    public float aspectRatio = 1f;
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UIDragDropItem : MonoBehaviour
{
    protected virtual void OnPress(bool isPressed)
    {
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        transform.localPosition += new Vector3(delta.x, delta.y, 0);
    }
}

/// <summary>
/// Plays a sprite's frames while enabled; there are no frames to show here.
/// </summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
}
