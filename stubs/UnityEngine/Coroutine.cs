// Stand-in for Unity's coroutines and yield instructions (not Unity): Coroutine, WaitForSeconds, etc.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Running, NextFrame, Seconds, FixedUpdate, EndOfFrame, Other }

        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal string mName;
        internal bool mDone;
        internal Wait mWait;
        internal double mResumeAt;
        internal int mTick;           // Engine.UpdateTick when it yielded
        internal List<Coroutine> mWaiters;

        internal Coroutine() { }
    }

    // The running coroutines and where each waits.
    internal static class Coroutines
    {
        static readonly List<Coroutine> sAll = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (Object.IsNull(owner) ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { mOwner = owner, mRoutine = routine, mName = name };
            sAll.Add(c);
            Resume(c);
            return c;
        }

        // Runs the coroutine to its next yield and files it under what it waits for.
        static void Resume(Coroutine c)
        {
            if (c.mDone) return;
            if (Object.IsNull(c.mOwner) || !c.mOwner.gameObject.activeInHierarchy)
            {
                c.mDone = true;
                return;
            }
            c.mWait = Coroutine.Wait.Running;
            bool more;
            try
            {
                more = c.mRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.mDone) return; // stopped from inside
            if (!more)
            {
                c.mDone = true;
                if (c.mWaiters != null)
                {
                    foreach (Coroutine w in c.mWaiters.ToArray()) Resume(w);
                }
                return;
            }
            object y = c.mRoutine.Current;
            c.mTick = Engine.UpdateTick;
            if (y is WaitForSeconds s)
            {
                c.mWait = Coroutine.Wait.Seconds;
                c.mResumeAt = Time.sTime + s.mSeconds;
            }
            else if (y is WaitForFixedUpdate) c.mWait = Coroutine.Wait.FixedUpdate;
            else if (y is WaitForEndOfFrame) c.mWait = Coroutine.Wait.EndOfFrame;
            else if (y is IEnumerator nested) y = Start(c.mOwner, nested, null);
            if (y is Coroutine inner && !inner.mDone)
            {
                c.mWait = Coroutine.Wait.Other;
                if (inner.mWaiters == null) inner.mWaiters = new List<Coroutine>();
                inner.mWaiters.Add(c);
            }
            else if (c.mWait == Coroutine.Wait.Running) c.mWait = Coroutine.Wait.NextFrame;
        }

        static Coroutine[] Waiting(Coroutine.Wait wait)
        {
            sAll.RemoveAll(x => x.mDone);
            return sAll.FindAll(x => x.mWait == wait).ToArray();
        }

        internal static void ResumeFixedUpdate()
        {
            foreach (Coroutine c in Waiting(Coroutine.Wait.FixedUpdate))
            {
                if (c.mWait == Coroutine.Wait.FixedUpdate) Resume(c);
            }
        }

        // After Update: those that waited a frame, and those whose seconds of game time have passed.
        internal static void ResumeUpdate()
        {
            foreach (Coroutine c in Waiting(Coroutine.Wait.NextFrame))
            {
                if (c.mWait == Coroutine.Wait.NextFrame && c.mTick < Engine.UpdateTick) Resume(c);
            }
            foreach (Coroutine c in Waiting(Coroutine.Wait.Seconds))
            {
                if (c.mWait == Coroutine.Wait.Seconds && c.mTick < Engine.UpdateTick && Time.sTime >= c.mResumeAt - 1e-5) Resume(c);
            }
        }

        internal static void ResumeEndOfFrame()
        {
            foreach (Coroutine c in Waiting(Coroutine.Wait.EndOfFrame))
            {
                if (c.mWait == Coroutine.Wait.EndOfFrame) Resume(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine c)
        {
            if (c != null && ReferenceEquals(c.mOwner, owner)) c.mDone = true;
        }

        internal static void StopNamed(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in sAll)
            {
                if (ReferenceEquals(c.mOwner, owner) && c.mName == name) c.mDone = true;
            }
        }

        internal static void StopRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in sAll)
            {
                if (ReferenceEquals(c.mOwner, owner) && ReferenceEquals(c.mRoutine, routine)) c.mDone = true;
            }
        }

        internal static void StopOwner(MonoBehaviour owner)
        {
            foreach (Coroutine c in sAll)
            {
                if (ReferenceEquals(c.mOwner, owner)) c.mDone = true;
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in sAll) c.mDone = true;
            sAll.Clear();
        }
    }
}
