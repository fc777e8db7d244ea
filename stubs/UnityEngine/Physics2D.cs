// Stand-in for Unity's Physics2D (not Unity): ignore pairs, host-reported contacts turned into messages, body integration.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        class Contact
        {
            public Collider2D A, B;
            public bool Trigger;
            public bool Reported; // sent Enter when it began, so it gets Stay and Exit
        }

        static readonly HashSet<long> sIgnored = new HashSet<long>();
        static readonly Dictionary<long, Contact> sContacts = new Dictionary<long, Contact>();

        // One key for the unordered pair.
        static long Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) ^ (uint)y;
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (a == null || b == null) return;
            if (ignore) sIgnored.Add(Key(a, b));
            else sIgnored.Remove(Key(a, b));
        }

        public static bool GetIgnoreCollision(Collider2D a, Collider2D b)
        {
            return a != null && b != null && sIgnored.Contains(Key(a, b));
        }

        // Both colliders live, enabled, on active objects, and their pair not ignored.
        static bool Reports(Collider2D a, Collider2D b)
        {
            return a != null && b != null && a.isActiveAndEnabled && b.isActiveAndEnabled
                && !sIgnored.Contains(Key(a, b));
        }

        internal static void HostBegin(Collider2D a, Collider2D b)
        {
            if (a == null || b == null || a == b) return;
            long key = Key(a, b);
            if (sContacts.ContainsKey(key)) return;
            Contact c = new Contact { A = a, B = b, Trigger = a.isTrigger || b.isTrigger };
            c.Reported = Reports(a, b);
            sContacts[key] = c;
            if (c.Reported) Send(c, c.Trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
        }

        internal static void HostEnd(Collider2D a, Collider2D b)
        {
            if ((object)a == null || (object)b == null) return;
            long key = Key(a, b);
            Contact c;
            if (!sContacts.TryGetValue(key, out c)) return;
            sContacts.Remove(key);
            if (c.Reported && a != null && b != null) Send(c, c.Trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
        }

        internal static void FixedStep()
        {
            float dt = Time.fixedDeltaTime;
            Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
            // Every body moves from the world pose it had when the step began; parents are written
            // first, so a body under another body keeps its own pose rather than being carried.
            System.Array.Sort(bodies, (x, y) => Depth(x.transform).CompareTo(Depth(y.transform)));
            Vector3[] pos = new Vector3[bodies.Length];
            Quaternion[] rot = new Quaternion[bodies.Length];
            for (int i = 0; i < bodies.Length; i++)
            {
                pos[i] = bodies[i].transform.position;
                rot[i] = bodies[i].transform.rotation;
            }
            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].Integrate(dt, pos[i], rot[i]);
            }

            foreach (KeyValuePair<long, Contact> kv in new List<KeyValuePair<long, Contact>>(sContacts))
            {
                Contact c = kv.Value;
                if (c.A == null || c.B == null)
                {
                    sContacts.Remove(kv.Key); // a destroyed collider ends its contacts silently
                    continue;
                }
                if (c.Trigger && c.Reported && Reports(c.A, c.B) && sContacts.ContainsKey(kv.Key))
                {
                    Send(c, "OnTriggerStay2D");
                }
            }
        }

        internal static void ResetState()
        {
            sIgnored.Clear();
            sContacts.Clear();
        }

        static int Depth(Transform t)
        {
            int d = 0;
            for (Transform p = t.parent; p != null; p = p.parent) d++;
            return d;
        }

        // To each side's object, with the other side: the other collider, or a Collision2D about it.
        static void Send(Contact c, string message)
        {
            Deliver(c.A, c.B, c.Trigger, message);
            if (c.B != null) Deliver(c.B, c.A, c.Trigger, message);
        }

        static void Deliver(Collider2D to, Collider2D other, bool trigger, string message)
        {
            object arg = trigger ? (object)other : new Collision2D(other);
            to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
