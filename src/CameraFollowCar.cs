/*
 * Follows Target in LateUpdate with x and y offsets and eases z toward -10 minus _Zoffset. It
 * keeps the camera at or right of a left limit chosen from the screen aspect. Start also launches
 * a coroutine that plays a random background loop and picks a new one whenever the current source
 * is gone.
 */
using UnityEngine;
using System.Collections;

public class CameraFollowCar : MonoBehaviour
{
    public Transform Target;
    public float _XOffset;
    public float _YOffset;
    public float _Zoffset;
    float Leftlimit;
    public Color moveSmokeColor;

    public float ZSmooth = 10;
    public float XSmooth = 1;
    public float YSmooth = 1;
    public float LeftLimit1024 = -133;
    public float LeftLimit169 = -129;
    public float ScalLimit = -124.5f;
    int xishu = 1;

    public string backMusicName = string.Empty;
    string[] backmusics = new string[] { "loop2_the-right-call", "loop3_the-right-call", "loop4_the-right-call", "loop5_the-right-call", "loop6_the-right-call", "loop7_the-right-call" };

    // Use this for initialization
    void Start()
    {
        // An aspect above 1.7, such as 16:9 at about 1.78, selects LeftLimit169. Narrower screens,
        // such as 4:3, select LeftLimit1024.
        if(Camera.main.aspect>1.7f)
        {
            Leftlimit = LeftLimit169;
        }
        else
        {
            Leftlimit = LeftLimit1024;
        }
        StartCoroutine("BackMusicPlay");
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The Lerp factor grows with Time.time and clamps at 1. With XSmooth 1, the camera moves a
        // quarter of the way at 0.25 s and locks onto the target from 1 s on.
        float x = Mathf.Lerp(transform.position.x, Target.position.x, Time.time * XSmooth) + _XOffset;
        float y = Mathf.Lerp(transform.position.y, Target.position.y, Time.time * YSmooth) + _YOffset;
        float z = Mathf.Lerp(transform.position.z, -10+(-_Zoffset*xishu), ZSmooth * Time.fixedDeltaTime);
        transform.position = new Vector3(x, y, z);
        // At or left of ScalLimit, xishu 0 drops the z offset so the camera eases back to -10.
        // Past Leftlimit, x is also clamped.
        if (transform.position.x <= Leftlimit)
        {
            xishu = 0;
            transform.position = new Vector3(Leftlimit, y, z);
        }
        else if (transform.position.x <= ScalLimit)
        {
            xishu = 0;
        }
        else
        {
            xishu = 1;
        }
    }
    /// <summary>
    /// smooth is multiplied by fixedDeltaTime each frame to form the z easing factor.
    /// </summary>
    public void ZoffsetChange(float z,float smooth)
    {
        _Zoffset = z;
        ZSmooth = smooth;
    }

    public IEnumerator BackMusicPlay()
    {
       // Stores the picked name in backMusicName, then polls each fixed step. Once the returned
       // source compares equal to null, it starts a fresh instance that picks a new track and ends
       // this one.
       AudioSource backAudio= App.MgrAudio.Play( backMusicName = backmusics[UnityEngine.Random.Range(0, backmusics.Length)],0.8f);

        while (true)
        {
            if (backAudio == null)
            {
                StartCoroutine("BackMusicPlay");
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }
    }
    public void StopBackMusic()
    {
        // Stopping by name works because every instance is started with the same string.
        StopCoroutine("BackMusicPlay");
    }
}
