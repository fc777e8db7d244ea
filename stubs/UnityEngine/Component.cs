// Stand-in for Unity's Component and Behaviour (not Unity): a part of a GameObject; Behaviour.enabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mDestroying;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.mTransform; } }

        internal override string GetName() { return mGameObject.name; }
        internal override void SetName(string value) { mGameObject.name = value; }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set { Engine.SetEnabled(this, value); }
        }

        public bool isActiveAndEnabled
        {
            get { return !mDestroyed && mEnabled && mGameObject.activeInHierarchy; }
        }
    }
}
