using UnityEngine;

/// <summary>
/// The trucks' prefab names. The computer version of a truck is "Auto" + its name (Car1, AutoCar1),
/// so GameController's Contains check keeps the player's own truck out of the rivals.
/// </summary>
public class MgrData
{
    private string[] mCarNames = { "Car1", "Car2", "Car3", "Car4" };

    public MgrData()
    {
        Getcarname = mCarNames[0];
    }

    /// <summary>
    /// 玩家选中的车
    /// </summary>
    public string Getcarname { get; set; }

    /// <summary>
    /// 随机一辆电脑车
    /// </summary>
    public string GetAutoCarName
    {
        get { return "Auto" + mCarNames[Random.Range(0, mCarNames.Length)]; }
    }
}
