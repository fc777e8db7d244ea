// Stand-in for Unity's object lifecycle (not Unity): live objects, Awake/OnEnable/Start/updates/Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();     // live scene objects
        internal static readonly List<GameObject> Prefabs = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static int PrefabDepth;
        internal static int UpdateTick;     // counts the frames' Update phases

        static readonly List<List<MonoBehaviour>> sBatches = new List<List<MonoBehaviour>>();
        static readonly List<MonoBehaviour> sStartQueue = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> sDelayed = new List<KeyValuePair<Object, double>>();

        internal static void Register(GameObject go)
        {
            if (go.mPrefab) Prefabs.Add(go);
            else Objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.mGameObject.mPrefab) return;
            Behaviours.Add(mb);
            if (sBatches.Count > 0)
            {
                mb.mPendingAwake = true;
                sBatches[sBatches.Count - 1].Add(mb);
            }
            else Awake(mb);
        }

        // Objects made between BeginBatch and EndBatch get their Awake calls at EndBatch, in order.
        internal static void BeginBatch() { sBatches.Add(new List<MonoBehaviour>()); }

        internal static void EndBatch()
        {
            List<MonoBehaviour> batch = sBatches[sBatches.Count - 1];
            sBatches.RemoveAt(sBatches.Count - 1);
            if (sBatches.Count > 0)
            {
                sBatches[sBatches.Count - 1].AddRange(batch); // a copy made while a scene builds wakes with the scene
                return;
            }
            foreach (MonoBehaviour mb in batch) mb.mPendingAwake = false;
            foreach (MonoBehaviour mb in batch) Awake(mb);
        }

        // Awake and OnEnable, once the object is active; then Start waits for the next update.
        static void Awake(MonoBehaviour mb)
        {
            if (mb.mAwoken || mb.mPendingAwake || mb.mDestroyed || !mb.mGameObject.activeInHierarchy) return;
            mb.mAwoken = true;
            Messages.Call(mb, "Awake");
            if (!mb.mDestroyed && mb.mEnabled && mb.mGameObject.activeInHierarchy) Messages.Call(mb, "OnEnable");
            sStartQueue.Add(mb);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.mEnabled == value) return;
            b.mEnabled = value;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && mb.mAwoken && !mb.mDestroyed && mb.mGameObject.activeInHierarchy)
                Messages.Call(mb, value ? "OnEnable" : "OnDisable");
        }

        // The object went active or inactive in the hierarchy: its scripts and those below it (that
        // are active in themselves) wake or get enabled, or get disabled and lose their coroutines.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.mPrefab) return;
            List<GameObject> list = new List<GameObject>();
            Subtree(go, list, true);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (Object.IsNull(mb)) continue;
                    if (active)
                    {
                        if (!mb.mAwoken) Awake(mb);
                        else if (mb.mEnabled) Messages.Call(mb, "OnEnable");
                    }
                    else
                    {
                        if (mb.mAwoken && mb.mEnabled) Messages.Call(mb, "OnDisable");
                        Coroutines.StopOwner(mb);
                    }
                }
            }
        }

        static void Subtree(GameObject go, List<GameObject> list, bool onlyActiveSelf)
        {
            list.Add(go);
            foreach (Transform child in go.mTransform.mChildren)
            {
                if (!onlyActiveSelf || child.mGameObject.mActiveSelf) Subtree(child.mGameObject, list, onlyActiveSelf);
            }
        }

        // Start for every woken, enabled, active script that has not started, including ones made by
        // those Starts.
        internal static void RunPendingStarts()
        {
            bool started = true;
            while (started && sStartQueue.Count > 0)
            {
                started = false;
                MonoBehaviour[] queue = sStartQueue.ToArray();
                sStartQueue.Clear();
                foreach (MonoBehaviour mb in queue)
                {
                    if (mb.mDestroyed || mb.mStarted) continue;
                    if (mb.mEnabled && mb.mGameObject.activeInHierarchy)
                    {
                        mb.mStarted = true;
                        started = true;
                        Messages.Call(mb, "Start");
                    }
                    else sStartQueue.Add(mb);
                }
            }
        }

        // FixedUpdate, Update or LateUpdate on every started, enabled script of an active object.
        internal static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.mDestroyed || !mb.mStarted || !mb.mEnabled || !mb.mGameObject.activeInHierarchy) continue;
                Messages.Call(mb, method);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the Transform component is not permitted: destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.mDestroyed = true;
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (!Object.IsNull(obj)) sDelayed.Add(new KeyValuePair<Object, double>(obj, Time.sTime + t));
        }

        internal static void RunDelayedDestroys()
        {
            Predicate<KeyValuePair<Object, double>> due = d => Time.sTime >= d.Value - 1e-5;
            List<KeyValuePair<Object, double>> now = sDelayed.FindAll(due);
            sDelayed.RemoveAll(due);
            foreach (KeyValuePair<Object, double> d in now) Destroy(d.Key);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.mDestroying) return;
            List<GameObject> list = new List<GameObject>();
            Subtree(go, list, false);
            foreach (GameObject g in list) g.mDestroying = true;
            foreach (GameObject g in list)
            {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (Object.IsNull(mb) || !mb.mAwoken) continue;
                    if (active && mb.mEnabled) Messages.Call(mb, "OnDisable");
                    Messages.Call(mb, "OnDestroy");
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.mComponents)
                {
                    c.mDestroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.StopOwner(mb);
                }
                g.mDestroyed = true;
            }
            go.mTransform.SetParentRaw(null);
            Objects.RemoveAll(g => g.mDestroyed);
            Prefabs.RemoveAll(g => g.mDestroyed);
            Behaviours.RemoveAll(b => b.mDestroyed);
        }

        static void DestroyComponent(Component c)
        {
            GameObject go = c.mGameObject;
            if (go.mDestroying || c.mDestroying) return;
            c.mDestroying = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.mAwoken)
            {
                if (mb.mEnabled && go.activeInHierarchy) Messages.Call(mb, "OnDisable");
                Messages.Call(mb, "OnDestroy");
            }
            c.mDestroyed = true;
            int i = go.mComponents.FindIndex(x => ReferenceEquals(x, c));
            if (i >= 0) go.mComponents.RemoveAt(i);
            if (mb != null)
            {
                Coroutines.StopOwner(mb);
                Behaviours.RemoveAll(b => ReferenceEquals(b, mb));
            }
        }

        // Scene load: every scene object whose root is not kept.
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.mDestroyed && go.mTransform.mParent == null && !go.mKept) Destroy(go);
            }
        }

        // Host.Reset: every object, kept and prefab ones too, and all pending work.
        internal static void DestroyAll()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.mDestroyed && go.mTransform.mParent == null) Destroy(go);
            }
            foreach (GameObject go in Objects.ToArray()) Destroy(go);
            foreach (GameObject go in Prefabs.ToArray()) Destroy(go);
            Objects.Clear();
            Prefabs.Clear();
            Behaviours.Clear();
            sBatches.Clear();
            sStartQueue.Clear();
            sDelayed.Clear();
            Coroutines.Clear();
            PrefabDepth = 0;
            UpdateTick = 0;
        }
    }
}
