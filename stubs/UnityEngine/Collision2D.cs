// Stand-in for Unity's Collision2D (not Unity): what a collision message tells its receiver about the other side.
namespace UnityEngine
{
    public class Collision2D
    {
        readonly Collider2D mOther;

        internal Collision2D(Collider2D other)
        {
            mOther = other;
        }

        public Collider2D collider { get { return mOther; } }
        public GameObject gameObject { get { return mOther.gameObject; } }
        public Transform transform { get { return mOther.transform; } }
    }
}
