/*
 * Spawns the race at StartTs in Awake: the player's chosen car plus two auto cars whose names
 * getAutoCarName keeps distinct. In scene 0, FloatingObject is stripped from all three when the
 * player car has one. The second auto car is flagged IsLowCar.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameController : MonoBehaviour {
    public Transform StartTs;
    public int SceneNum;//0时没有漂浮车，1时有漂浮车
    List<string> mUsedCarName = new List<string>();
    string mCarName = string.Empty;
    void Awake() {
        mCarName = App.MgrData.Getcarname;
        mUsedCarName.Add(mCarName);
        GameObject mCar = Instantiate(App.MgrResource.Load(mCarName, ResourceRoot.Root), StartTs.position, Quaternion.identity) as GameObject;
        GameObject mAutoCar1 = Instantiate(App.MgrResource.Load(getAutoCarName(mUsedCarName), ResourceRoot.Root), StartTs.position, Quaternion.identity) as GameObject;
        GameObject mAutoCar2 = Instantiate(App.MgrResource.Load(getAutoCarName(mUsedCarName), ResourceRoot.Root), StartTs.position, Quaternion.identity) as GameObject;
        if (mCar.GetComponent<FloatingObject>() && SceneNum == 0)
        {
            Destroy(mCar.GetComponent<FloatingObject>());
            Destroy(mAutoCar1.GetComponent<FloatingObject>());
            Destroy(mAutoCar2.GetComponent<FloatingObject>());
        }
        mAutoCar2.GetComponent<AutoCar>().IsLowCar = true;
    }

    public string getAutoCarName(List<string> carnames)
    {
        string Name = App.MgrData.GetAutoCarName;
        if (carnames.Count > 0)
        {
            for (int i = 0; i < carnames.Count; i++)
            {
                // The match is by substring, so a name that contains any used name, such as Car10
                // against Car1, counts as taken and a new name is requested recursively.
                if (Name.Contains(carnames[i]))
                {
                    return getAutoCarName(carnames);
                }
            }
        }
        carnames.Add(Name);
        return Name;
    }

    
    
}
