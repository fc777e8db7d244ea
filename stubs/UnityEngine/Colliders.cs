// Stand-in for Unity's Collider2D, CircleCollider2D, BoxCollider2D and PolygonCollider2D (not Unity): shapes without a solver.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class PolygonCollider2D : Collider2D
    {
    }
}
