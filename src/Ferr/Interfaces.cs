/// <summary>
/// Declares contracts only, with no implementation: rebuilding a path or procedural mesh, reacting
/// when a blend painter is selected or unselected, writing an object to a data string and reading
/// it back, per-frame updates and ordered constraints, loading and unloading atlas page textures,
/// and reaching a skeleton, its animation state and its data asset from Unity components.
/// </summary>
public interface Ferr2D_IPath
{
    void Build(bool aFullRebuild);
}

namespace Ferr
{
    public interface IBlendPaintable
    {
        void OnPainterSelected(IBlendPaintType aPainter);
        void OnPainterUnselected(IBlendPaintType aPainter);
    }

    public interface IProceduralMesh
    {
        UnityEngine.Mesh MeshData { get; }
        UnityEngine.MeshFilter MeshFilter { get; }
        /// <summary>
        /// The flag chooses a full build; implementers decide how much work is skipped when it is
        /// false.
        /// </summary>
        void Build(bool aFullBuild);
    }

    public interface IToFromDataString
    {
        string ToDataString();
        void FromDataString(string aData);
    }
}

namespace Spine
{
    public interface IUpdatable
    {
        void Update();
    }

    public interface IConstraint : IUpdatable
    {
        /// <summary>
        /// Exposes an integer per constraint so callers can order constraints relative to each
        /// other.
        /// </summary>
        int Order { get; }
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }
}

namespace Spine.Unity
{
    /// <summary>
    /// Shared signature of the three events on ISkeletonAnimation, each receiving an
    /// ISkeletonAnimation.
    /// </summary>
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);

    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    public interface ISkeletonAnimation
    {
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;
        Skeleton Skeleton { get; }
    }

    public interface ISkeletonComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }

    public interface ISkeletonDataAssetComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
    }
}
