// Stand-in for NGUI's UITweener (not NGUI): once played, moves its value from `from` to `to` over
// `duration` seconds of unscaled time, and turns itself off at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mFactor;
    float mDirection = 1f;

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>
    /// Back to the start of the current direction: `from` when playing forward, `to` in reverse.
    /// </summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample(mFactor);
    }

    void Update()
    {
        mFactor = duration > 0 ? mFactor + Time.unscaledDeltaTime / duration * mDirection : mDirection;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor);
        if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
        {
            enabled = false;
        }
    }

    protected abstract void Sample(float factor);
}
