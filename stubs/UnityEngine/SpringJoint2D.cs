// Stand-in for Unity's SpringJoint2D (not Unity): the spring's settings; there is no joint solver.
namespace UnityEngine
{
    public class SpringJoint2D : Behaviour
    {
        public float frequency = 1f;
        public float distance = 1f;
    }
}
