/*
 * Holds tag names as shared string constants, so touch, trigger and water code compare collider
 * tags against one set of values.
 */
using UnityEngine;

public class TagManager : MonoBehaviour
{
    public const string Tong = "Tong";

    public const string CarWheels = "CarWheels";

    public const string Player = "Player";

    public const string SkyMove = "SkyMove";

    public const string Wheel = "Wheel";

    public const string AutoWheel = "AutoWheel";

    public const string AutoPlayer = "AutoPlayer";

    public const string Water = "Water";

    public const string Soil = "Soil";
}
