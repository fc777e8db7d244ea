/// <summary>
/// Enumerations shared across the game: car movement states for player and automatic cars, land and
/// water environments, gesture and finger phases, distance units, store export targets, terrain
/// fill modes, directions and color types, asset locations and scene load styles, tween directions
/// and enable rules, data-string formats, triangulation options, and skeleton blending and
/// constraint modes.
/// </summary>
public enum AutoCarMoveState
{
    Normal,//0
    AddSpeed,//加速中
    ReduceSpeed,//减速中
    LeftMove, //朝左移动中
    BreakDown,//故障中
    Idle,    //待机
    StartIdle,//    起始界面的待机
    LoseControl,//失控
}

/// <summary>
/// Same first two members as EnviormentState, plus a third, UpRode, only here.
/// </summary>
public enum AutoEnviormentState
{
    Land,
    Water,
    UpRode
}

public enum EnviormentState
{
    Land,
    Water
}

public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended
}

public enum DistanceUnit
{
    Pixels,
    Inches,
    Centimeters,
}


public enum GestureResetMode
{
    /// <summary>
    /// Explicit values 0, 1 and 2 fix the integers, so stored or serialized values keep their
    /// meaning if members are reordered.
    /// </summary>
    Default = 0,
    NextFrame               = 1,
    EndOfTouchSequence      = 2
}

public enum ExportType
{
    GoogleFree,
    GooglePaid,
    AmazonFree,
    AmazonPaid,
    HuaWeiFree,
    HuaWeiPaid,
    ApplePay
}
//---------------------------
//  Terrain
//---------------------------

/// <summary>
/// 地图模式
/// </summary>
public enum Ferr2DT_FillMode
{
    Closed,
    Skirt,
    None,
    InvertedClosed,
    FillOnlyClosed,
    FillOnlySkirt
}

public enum Ferr2DT_TerrainDirection
{
    Top,
    Left,
    Right,
    Bottom,
    /// <summary>
    /// None is 100 rather than 4, so casting an int from 4 to 99 gives no named member.
    /// </summary>
    None = 100
}

/// <summary>
/// 渐变类型
/// </summary>
public enum Ferr2DT_ColorType
{
    SolidColor,
    Gradient,
    DistanceGradient,
    PreserveVertColor
};
public enum FingerHoverPhase
{
    None,
    Enter,
    Exit
}

public enum FingerMotionPhase
{
    None,
    Started,
    Updated,
    Ended
}

namespace Spine
{
    public enum MixPose
    {
        Setup,
        Current,
        CurrentLayered
    }
}

public enum AssetType
{
    Resource, //Resources目录
    Bundle//Asserbundle
}

public enum ResourceRoot
{
    Root,//ResourceAsset导出根目录
    JsonRoot,//数据表目录
    PrefabRoot,//Prefab目录
    AnimationRoot,//动画目录
    TextureRoot,//贴图目录
    AudioRoot//音频目录

}

public enum PrefabFrom
{
    Auto, //自动选择
    Resources, // Resources目录
    Bundle // AssetBundle
}
/// <summary>
/// 加载类型
/// </summary>
public enum LoadType
{
    Default,
    FadeAsync, // 加载场景 fade 异步
    StreamAsync,
    StreamFadeAsync,
    LoadingFadeAsync,
    LoadingStreamFadeAsync,
    LoadingCacheStreamFadeAsync,
    LoadingCacheStreamFadeInAsync,
}

public enum TwistMethod
{
    Standard,
    Pivot
}

namespace AnimationOrTween
{
    public enum Direction
    {
        /// <summary>
        /// The numbers carry the sign of the direction: Reverse -1, Toggle 0, Forward 1.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Uses the same -1, 0, 1 scheme as Direction, matching reverse and forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState
    }
}

namespace Ferr
{
    public enum DataStringType
    {
        Ordered,
        Named
    }
}

namespace Spine
{
    public enum BlendMode
    {
        Normal,
        Additive,
        Multiply,
        Screen
    }
}

namespace FerrPoly2Tri
{
    public enum Orientation
    {
        CW, CCW, Collinear
    }

    public enum TriangulationAlgorithm
    {
        DTSweep
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }
}

namespace Spine
{
    public enum MixDirection
    {
        In, Out
    }
    public enum PositionMode
    {
        Fixed, Percent
    }
    public enum RotateMode
    {
        Tangent, Chain, ChainScale
    }
    public enum SpacingMode
    {
        Length = 0, Fixed = 1, Percent = 2
    }
    /// <summary>
    /// Bit values: NoRotationOrReflection 1, NoScale 2, NoScaleOrReflection 6 (2|4),
    /// OnlyTranslation 7 (1|2|4); bit 4 has no name of its own, so NoScaleOrReflection differs from
    /// NoScale only in that bit, and OnlyTranslation holds every bit of the others.
    /// </summary>
    [System.Flags]
    public enum TransformMode
    {
        Normal = 0,
        OnlyTranslation = 7,
        NoRotationOrReflection = 1,
        NoScale = 2,
        NoScaleOrReflection = 6
    }
    public enum TextureWrap
    {
        MirroredRepeat, ClampToEdge, Repeat
    }
}

/// <summary>
/// Members are ordered differently from AutoCarMoveState: Idle is 0 here while Normal is 0 there,
/// so equal names do not share integer values across the two enums.
/// </summary>
public enum CarMoveState
{
    Idle, //待机中
    Normal,//正常状态
    RightMove, //向右移动中
    LeftMove, //朝左移动中
    DrafCar,//飙车风格
    LoseControl,//失控
    AutoMove,//自动行走
    BreakDown,//故障中
}
