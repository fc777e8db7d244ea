// Stand-in for Unity's GameObject (not Unity): tagged holder of components; active state, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal readonly Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mPrefab;     // made inside Host.MakePrefab: no scene, no lifecycle
        internal bool mKept;       // a root kept by DontDestroyOnLoad
        internal bool mDestroying;
        string mTag = "Untagged";

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            mPrefab = Engine.PrefabDepth > 0;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return mTag; }
            set { mTag = value; }
        }

        public bool CompareTag(string tag) { return mTag == tag; }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.mParent)
                {
                    if (!t.mGameObject.mActiveSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
                throw new ArgumentException("AddComponent: cannot add " + type);
            if (type == typeof(ParticleSystemRenderer) && GetComponent(type) != null) return GetComponent(type); // one a system
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            Engine.ComponentAdded(c);
            if (c is ParticleSystem) AddComponent(typeof(ParticleSystemRenderer)); // a system comes with its renderer
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        // Self first, then the children depth-first; inactive objects only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            foreach (Component c in go.mComponents)
            {
                if (!c.mDestroyed && c is T t) found.Add(t);
            }
            foreach (Transform child in go.mTransform.mChildren)
            {
                if (includeInactive || child.mGameObject.mActiveSelf) Collect(child.mGameObject, includeInactive, found);
            }
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true, options);
        }

        // An active scene object by name, or by a path "a/b" (a leading "/" means a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in Engine.Objects)
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                if (PathMatches(go.mTransform, parts, rooted)) return go;
            }
            return null;
        }

        static bool PathMatches(Transform t, string[] parts, bool rooted)
        {
            int first = rooted ? 1 : 0;
            for (int i = parts.Length - 1; i >= first; i--)
            {
                if (t == null || t.mGameObject.name != parts[i]) return false;
                if (i > first) t = t.mParent;
            }
            return !rooted || t.mParent == null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.mDestroyed && go.mTag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

    }
}
