// Stand-in for Unity's MonoBehaviour (not Unity): the base of game scripts, with their coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mPendingAwake; // waiting for a scene build or Instantiate to finish

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null, false);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, value, true);
        }

        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            System.Reflection.MethodInfo m = Messages.FindHandler(GetType(), methodName, value, hasValue);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object routine = Messages.Invoke(this, m, value);
            return Coroutines.Start(this, routine as IEnumerator, methodName);
        }

        // Every coroutine of this behaviour started under that name.
        public void StopCoroutine(string methodName) { Coroutines.StopNamed(this, methodName); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.StopRoutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
        public void StopAllCoroutines() { Coroutines.StopOwner(this); }
    }
}
