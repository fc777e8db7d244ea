// Stand-in for NGUI's UICamera (not NGUI): the host reports taps, presses and drags on an object,
// and the object's scripts get NGUI's OnPress, OnClick, OnDrag and OnDragEnd messages.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject currentObject;

    public static void Tap(GameObject go)
    {
        Press(go, true);
        Press(go, false);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public static void Press(GameObject go, bool pressed)
    {
        currentObject = go;
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        currentObject = go;
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }

    public static void DragEnd(GameObject go)
    {
        go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
    }
}
