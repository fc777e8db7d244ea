// Stand-in for Unity's Transform (not Unity): local position, rotation, scale; world values via the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = Normalized(value); }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, mParent)) return;
            for (Transform p = parent; p != null; p = p.mParent)
            {
                if (ReferenceEquals(p, this))
                {
                    Debug.LogError("SetParent: " + name + " can't be a child of itself");
                    return;
                }
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasActive = mGameObject.activeInHierarchy;
            bool kept = root.mGameObject.mKept;
            SetParentRaw(parent);
            if (parent == null) mGameObject.mKept = kept;
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                mLocalScale = parent == null ? ws : Divide(ws, parent.lossyScale);
            }
            if (wasActive != mGameObject.activeInHierarchy) Engine.ActivationChanged(mGameObject, !wasActive);
        }

        // Re-links without touching local values or the lifecycle.
        internal void SetParentRaw(Transform parent)
        {
            if (mParent != null)
            {
                int i = mParent.mChildren.FindIndex(c => ReferenceEquals(c, this));
                if (i >= 0) mParent.mChildren.RemoveAt(i);
            }
            mParent = parent;
            if (parent != null) parent.mChildren.Add(this);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent != null) t = t.mParent;
                return t;
            }
        }

        public int childCount { get { return mChildren.Count; } }

        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException here, whereas Unity
        /// throws a UnityException saying the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return mChildren[index]; }

        // A child by name (inactive ones too), or a descendant by a path "a/b".
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.mChildren)
                {
                    if (!c.mDestroyed && c.mGameObject.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public Vector3 TransformPoint(Vector3 local)
        {
            // World points come from the rotation and the per-axis lossyScale alone. Under a
            // rotated parent with non-uniform scale, this can differ from Unity, which uses the
            // full local-to-world matrix and so keeps any skew. InverseTransformPoint below can
            // differ in the same way.
            return rotation * Vector3.Scale(lossyScale, local) + position;
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            return Divide(Quaternion.Inverse(rotation) * (world - position), lossyScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        static Quaternion Normalized(Quaternion q)
        {
            float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n > 0 ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : Quaternion.identity;
        }
    }
}
