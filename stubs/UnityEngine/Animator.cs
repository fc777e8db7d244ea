// Stand-in for Unity's Animator (not Unity): keeps the integer parameters its controller would read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> mInts = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            mInts[name] = value;
        }
    }
}
