// Stand-ins for NGUI's TweenPosition, TweenScale, TweenAlpha and TweenRotation (not NGUI): each
// samples its own value between `from` and `to` for UITweener.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null) tween = go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        // In this stub a zero duration shows `from` first and reaches `to` only at the next
        // Update, while NGUI's Begin samples the end value at once and disables the tween.
        tween.duration = duration;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Fades the SpriteRenderer on the same object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr == null) return;
        Color color = sr.color;
        color.a = Mathf.Lerp(from, to, factor);
        sr.color = color;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = go.GetComponent<TweenRotation>();
        if (tween == null) tween = go.AddComponent<TweenRotation>();
        tween.from = go.transform.localEulerAngles;
        tween.to = rot.eulerAngles;
        tween.duration = duration;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}
