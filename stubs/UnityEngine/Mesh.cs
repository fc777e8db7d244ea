// Stand-in for Unity's Mesh and MeshFilter (not Unity): a mesh holds no geometry here.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // Like Unity's, reading mesh gives the filter a mesh of its own when it has none.
        public Mesh mesh
        {
            get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
