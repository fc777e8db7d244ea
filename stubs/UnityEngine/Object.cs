// Stand-in for Unity's Object (not Unity): a destroyed object equals null; Destroy, Instantiate, Find helpers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId;

        int mId = ++sNextId;
        string mName = "";
        internal bool mDestroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return mName; }
        internal virtual void SetName(string value) { mName = value; }

        public int GetInstanceID() { return mId; }

        // Null, or destroyed.
        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return mId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // A field-by-field copy with its own id (for plain assets such as textures or clips).
        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.mId = ++sNextId;
            return copy;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // After t seconds of game time.
        public static void Destroy(Object obj, float t)
        {
            if (t <= 0f) Engine.Destroy(obj);
            else Engine.DestroyLater(obj, t);
        }


        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // The first live component of that type on an active scene object, in creation order.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents)
                {
                    if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents)
                {
                    if (!c.mDestroyed && c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }

        // Keeps the object's root (and so the object) through scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component c) go = c.gameObject;
            if (IsNull(go)) return;
            // Here a target under a parent marks its root with no message, whereas Unity logs a
            // warning that DontDestroyOnLoad only works for root objects or components on root
            // objects.
            go.transform.root.gameObject.mKept = true;
        }
    }
}
