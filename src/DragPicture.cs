/*
 * A draggable photo. Pressing it raises its depth, plays its zoom tween and detaches its anchors
 * so it can move. Any call that is not a fresh press, including letting go, locks it, disables its
 * collider and asks jirping to delete it.
 */
using UnityEngine;

/// <summary>
/// 拍照时修改渲染队列与动画 以及获取UITexture改变很方便
/// </summary>
public class DragPicture : UIDragDropItem
{
    private bool Ispress;


    protected override void OnPress(bool isPressed)
    {
        base.OnPress(isPressed);
        if (isPressed&&!Ispress)
        {
            //播放点击图片音效
            App.MgrAudio.MultPlay("button_press", 1f, 1f);
            //UITexture拍照的时候渲染顺序
            UITexture uit = GetComponent<UITexture>();
            // Depth 260 for the photo and 261 for its first child keep both drawn above widgets
            // with lower depth.
            uit.depth = 260;
            //执行UITextrue 放大带来的动画
            transform.GetChild(0).GetComponent<UITexture>().depth = 261;
            GetComponent<TweenScale>().PlayForward();
            // Clearing all four anchor targets stops the anchors from pinning it, so drag and
            // tween can move it.
            uit.leftAnchor.target = null;
            uit.rightAnchor.target = null;
            uit.topAnchor.target = null;
            uit.bottomAnchor.target = null;
        }
        else
        {
            Ispress = true;
            // Ispress and the disabled collider stop any further press or drag from acting on this
            // photo.
            jirping.mInstance.StartCoroutine("DeletePictureInList", GetComponent<UITexture>());
            GetComponent<Collider2D>().enabled = false;
        }

    }
    protected override void OnDrag(Vector2 delta)
    {
        if (Ispress)
        {
            return;
        }
        base.OnDrag(delta);
    }
}
