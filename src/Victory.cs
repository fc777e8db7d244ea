/*
 * Starts the victory animation and coin sounds, timed off the trophy scale tween and background
 * fade tween.
 */
using UnityEngine;

public class Victory : MonoBehaviour {


	public int Num = 1;

	Animator mAnimator;

	public TweenScale JiangbeiScal;


	public TweenAlpha BackAlpha;



	// Use this for initialization
	void Start () {

		mAnimator = GetComponentInChildren<Animator> ();

		// The Number parameter is set at Start, before the scheduled callback switches the
		// Animator on.
		mAnimator.SetInteger ("Number", Num);


		// Delay is the sum of both tween durations, for example 0.5 + 0.3 = 0.8 s; the Animator is
		// enabled then, and coin sounds follow 1.8, 2.3 and 2.8 s after that point.
		App.MgrTool.YieldMethod (JiangbeiScal.duration+BackAlpha.duration, () => {
			mAnimator.enabled = true;

		});
        App.MgrTool.YieldMethod(JiangbeiScal.duration + BackAlpha.duration+1.8f, () => {



            App.MgrAudio.MultPlay("coin_magic", 1, 1);

        });
        App.MgrTool.YieldMethod(JiangbeiScal.duration + BackAlpha.duration + 2.3f, () => {



            App.MgrAudio.MultPlay("coin_magic", 1, 1);

        });


        App.MgrTool.YieldMethod(JiangbeiScal.duration + BackAlpha.duration + 2.8f, () => {



            App.MgrAudio.MultPlay("coin_magic", 1, 1);

        });


    }






}
