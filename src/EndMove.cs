/*
 * Runs the finish-line trigger: each player or AI car that enters raises a shared arrival count,
 * and a coroutine then takes that car out of normal driving. For the player, the count at entry is
 * its finishing place; after timed effects and sounds it picks the matching victory object, pins
 * it in front of the main camera and shows pictures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndMove : MonoBehaviour {
    public GameObject[] VictoryGm;
    private int Number;
    private CameraFollowCar mCmFollow;
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            // Both car kinds add to Number, so two AI arrivals first give the player 3.
            Number++;
            StartCoroutine(CarAutoMove(other.GetComponent<CarParent>(),Number));
            // Assigning after StartCoroutine still works because StopbackMusic runs only after 1.3
            // seconds of waits.
            mCmFollow=Camera.main.GetComponent<CameraFollowCar>();
        }
        if (other.CompareTag("AutoPlayer")) {
            Number++;
            StartCoroutine(AutoCarAutoMove(other.GetComponent<AutoCar>()));
        }
    }
    /// <summary>
    /// 玩家车冲刺到終點
    /// </summary>
    IEnumerator CarAutoMove(CarParent car,int i) {
        car.carmovestate = CarMoveState.AutoMove;
        yield return new WaitForSeconds(0.3f);
        car.carmovestate = CarMoveState.LoseControl;
        car.PlayGragPs();
        car.StopPlayLoopAudio();
        App.MgrAudio.Stop("engine_loop_low");
        yield return new WaitForSeconds(0.2f);
        App.MgrAudio.Play("engine_stop", false, 1f, 1f);
        yield return new WaitForSeconds(0.3f);
        App.MgrAudio.Play("end_cheers", false, 1f, 1f);
        yield return new WaitForSeconds(0.5f);
        // Place 3 uses element 2, so VictoryGm needs an entry for every possible place.
        GameObject go = Instantiate(VictoryGm[i-1]);
        StopbackMusic();
        go.transform.parent = Camera.main.transform;
        go.transform.localPosition = new Vector3(0, 0, 10);
        Number = 0;
        StartCoroutine(jirping.mInstance.ShowPictures());
        
    }
    /// <summary>
    /// 敌方车到達終點
    /// </summary>
    IEnumerator AutoCarAutoMove(AutoCar autocar) {
        // A random delay of 0.3 to 0.9 seconds staggers when AI cars lose control.
        yield return new WaitForSeconds(Random.Range(0.3f,0.9f));
        autocar.carmovestate = AutoCarMoveState.LoseControl;
        autocar.PlayGragPs();
        // The brake sound plays only if some camera renders this car.
        if (autocar.GetComponent<Renderer>().isVisible) {
            App.MgrAudio.MultPlay("car_brake", 1f, 1f);
        }
 
    }

    private void StopbackMusic() {
        mCmFollow.StopBackMusic();
        App.MgrAudio.Stop(mCmFollow.backMusicName);
    }

}
