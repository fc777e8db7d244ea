/*
 * Every 0.1 s it checks this object's x against Left and Right. Inside the range it plays the
 * begin wind sound for the first Audiotime seconds, then the loop, and raises emission by 5 per
 * tick up to MaxEmitRate. Outside the range it lowers emission by 5 per tick while the loop fades,
 * and at zero it stops both sounds and emission.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 专门控制雪粒子
/// </summary>
public class SnowShows : MonoBehaviour {
    ParticleSystem ps;
    public float Left = -12.36f;
    public float Right = 245;
    public int Renderorder = -12;
    public float MaxEmitRate = 150;
    public string BegionAudio = "wind_begin";
    public string LoopAudio = "wind_loop";
    public float Audiotime = 1.7f;
    // Use this for initialization
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        ps.GetComponent<Renderer>().sortingOrder = Renderorder;
        StartCoroutine(DropSnow());
    }

    IEnumerator DropSnow()
    {
        float volum = 1;
        float timer = 0f;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (transform.position.x >= Left)
            {
                if (transform.position.x <= Right)
                {
                    timer += 0.1f;
                    volum = 1;
                    if (timer <= Audiotime)
                    {
                        App.MgrAudio.Play(BegionAudio, 0.8f);
                    }
                    else
                    {
                        App.MgrAudio.Play(LoopAudio,true,1,1);
                    }
                    // At 5 per tick, the default cap of 150 is reached after 30 ticks, about 3 s.
                    ps.emissionRate+=5;
                    if (ps.emissionRate >= MaxEmitRate)
                    {
                        ps.emissionRate = MaxEmitRate;
                    }
                    ps.enableEmission = true;
                    continue;
                }
            }
            timer = 0;
            // volum is reset to 1 only inside the range, so outside it decays 20% per tick: 1,
            // 0.8, 0.64.
            volum = Mathf.Lerp(volum, 0, 0.2f);
            App.MgrAudio.Play(LoopAudio, true, volum, 1);
            ps.emissionRate -= 5;
           if (ps.emissionRate <= 0)
            {
                ps.emissionRate = 0;
                App.MgrAudio.Stop(BegionAudio);
                App.MgrAudio.Stop(LoopAudio);
                ps.enableEmission = false;
              }
        }
    }
}
