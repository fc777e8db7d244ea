/*
 * Runs delayed callbacks and brief shakes as coroutines on this component. Awake hooks
 * SceneManager.sceneLoaded, which stops them all, and OnDestroy unhooks it. A shake waits its
 * delay, then each frame for 0.3 seconds offsets the object's local x and y at random by up to 0.1
 * either way, and then puts it back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MgrTool : MonoBehaviour
{
    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// The delayed actions and shakes belong to the scene that asked for them; a new scene drops them.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// 延时执行
    /// </summary>
    public void YieldMethod(float seconds, System.Action action)
    {
        StartCoroutine(Yield(seconds, action));
    }

    /// <summary>
    /// 抖动物体
    /// </summary>
    public void TweenShake(GameObject go, float delay)
    {
        StartCoroutine(Shake(go.transform, delay));
    }

    private IEnumerator Yield(float seconds, System.Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    private IEnumerator Shake(Transform target, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The position is read after the delay, so a move made during the wait becomes the rest
        // position the shake returns to.
        Vector3 start = target.localPosition;
        float end = Time.time + 0.3f;
        // A target destroyed mid-shake ends the loop early.
        while (Time.time < end && target != null)
        {
            target.localPosition = start + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
            yield return null;
        }
        if (target != null) target.localPosition = start;
    }
}
