// Stand-in for Unity's Collision2D (not Unity): what a collision message tells its receiver about the other side.
namespace UnityEngine
{
    public class Collision2D
    {
        readonly Collider2D mOther;
        readonly Collider2D mOwn;

        internal Collision2D(Collider2D own, Collider2D other)
        {
            mOwn = own;
            mOther = other;
        }

        public Collider2D collider { get { return mOther; } }
        public Collider2D otherCollider { get { return mOwn; } }
        public GameObject gameObject { get { return mOther.gameObject; } }
        public Transform transform { get { return mOther.transform; } }
        public Rigidbody2D rigidbody { get { return mOther.attachedRigidbody; } }
    }
}
