// Stand-ins for Spine runtime types (not Spine): empty shells for the names that
// src/Ferr/Interfaces.cs and src/Spine/Unity/GeneratedMesh.cs use.
namespace Spine
{
    public class AtlasPage
    {
    }

    public class AnimationState
    {
    }

    public class Skeleton
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
    }

    public class MeshGenerator
    {
    }
}
