/*
 * Three seconds after Start, a scene not marked free asks the unlock manager to check it. The
 * callback given to CheckUnlock puts the player car in Idle and auto cars in StartIdle. If
 * CheckUnlock returns false, the player car goes to DrafCar, its loop audio is replaced by a
 * looping low engine sound, and every auto car goes to LoseControl.
 */
using UnityEngine;

public class SceneIsLock : MonoBehaviour {
    /// <summary>
    /// 场景是否天锁定
    /// </summary>
    public bool SceneIsFree = false;

    void Start()
    {
        App.MgrTool.YieldMethod(3.0f, () =>
        {
            if (SceneIsFree)
            {
                return;
            }
            bool Istrue2 = App.MgrUnlock.CheckUnlock(() =>
            {
                AutoCar[] mAutos = FindObjectsOfType<AutoCar>();
                CarParent car1 = FindObjectOfType<CarParent>();
                car1.carmovestate = CarMoveState.Idle;
                for (int i = 0; i < mAutos.Length; i++)
                {
                    mAutos[i].carmovestate = AutoCarMoveState.StartIdle;
                }
            });
            if (!Istrue2)
            {
                AutoCar[] mAutos = FindObjectsOfType<AutoCar>();
                CarParent car1 = FindObjectOfType<CarParent>();
                car1.carmovestate = CarMoveState.DrafCar;
                car1.StopPlayLoopAudio();
                App.MgrAudio.Stop("monster_truck_go_loop");
                App.MgrAudio.Play("engine_loop_low",true,1,1);
                for (int i = 0; i < mAutos.Length; i++)
                {
                    mAutos[i].carmovestate = AutoCarMoveState.LoseControl;
                }
            }
        });
    }

    void SceneBefree()
    {
    }
}
