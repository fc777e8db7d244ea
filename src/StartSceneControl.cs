/*
 * Opening scene: plays three sounds in a row and loads Title after Waittingtime seconds, or sooner
 * on a click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挂载在第一个场景 播放开场音效 定时或点击跳转到第二个场景
/// </summary>
public class StartSceneControl : MonoBehaviour
{
    public float Waittingtime = 2.5f;

    private static System.Action it;

    private void Start()
    {
        StartCoroutine(StartSceneAudio());
        App.MgrTool.YieldMethod(Waittingtime, () =>
        {
            App.MgrLevel.Load("Title", 0f, LoadType.StreamFadeAsync);
        });
    }

    void OnClick()
    {
        App.MgrLevel.Load("Title", 0f, LoadType.StreamFadeAsync);
    }
    IEnumerator StartSceneAudio()
    {
        App.MgrAudio.Play("truck_pass", false, 1f, 1f);
        // The sounds are spaced 1.11 s and then 0.26 s apart, so the last one starts 1.37 s in,
        // before the default 2.5 s load.
        yield return new WaitForSeconds(1.11f);

        App.MgrAudio.Play("car_falldown_hit", false, 1f, 1f);
        yield return new WaitForSeconds(0.26f);

        App.MgrAudio.Play("car_brake", false, 1f, 1f);
    }

}
