/*
 * Moves each cloud rightward at a random speed every physics step. Past its RightBorder a cloud
 * fades out, and once its alpha is 0.05 or lower it jumps to its LeftBorder and fades back in.
 * LeftBorder and RightBorder are indexed in step with Clouds, so each needs at least as many
 * entries.
 */
using UnityEngine;

public class SelectCloud : MonoBehaviour {

    public Transform[] Clouds;

    public float[] LeftBorder;

    public float[] RightBorder;
    public float SpeedLeftlim=0.05f;
    public float SpeedRightLim=0.15f;
    
	void FixedUpdate () {
        for (int i = 0; i < Clouds.Length; i++)
        {
            if (Clouds[i].localPosition.x > RightBorder[i])
            {
                Clouds[i].GetComponent<TweenAlpha>().PlayForward();
                if (Clouds[i].GetComponent<SpriteRenderer>().color.a <= 0.05f)
                {
                    Clouds[i].localPosition = new Vector3(LeftBorder[i], Clouds[i].localPosition.y, 0);
                    Clouds[i].GetComponent<TweenAlpha>().PlayReverse();
                }

            }
            // The speed is drawn again each step between SpeedLeftlim and SpeedRightLim units per
            // second, e.g. 0.05 to 0.15, and the cloud keeps moving during the fade.
            Clouds[i].Translate(Vector3.right * Random.Range(SpeedLeftlim, SpeedRightLim) * Time.fixedDeltaTime);
        }
	}
}
