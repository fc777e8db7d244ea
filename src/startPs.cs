/*
 * Pickup that, on a player or wheel touch, hides its own sprites and spawns a ring of star copies.
 * The stars spread outward on a circle around circleModel's position until the radius nears
 * MaxRadious, wait briefly, then fly to the player; once every star has arrived, all are destroyed
 * along with this object. IsClone keeps the effect from starting twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class startPs : MonoBehaviour
{

    public int changeAngle = 15;

    public float OutSmooth = 20f;

    public float InSmooth = 20f;

    public float MaxRadious = 20f;

    private Transform StartParent;

    public List<Transform> startTs = new List<Transform>();

    public GameObject circleModel;

    int count;

    float angle;

    float r;

	float timer;

    void Start()
    {

        // Integer division sets the star count: 24 stars at 15 degrees; a changeAngle of 0 throws
        // DivideByZeroException.
        count = 360 / changeAngle;
        // Stars share one StartsParent object, created at the origin when none exists.
        GameObject go = GameObject.Find("StartsParent");
        if (go)
        {
            StartParent = go.transform;
        }
        else
        {


            go = new GameObject();
            go.name = "StartsParent";
            go.transform.position = Vector3.zero;
            StartParent = go.transform;
        }

    }

    bool IsClone;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Wheel"))
        {
            if (!IsClone)
            {
                IsClone = true;

                Transform PlayerTs = GameObject.FindGameObjectWithTag("Player").transform;

                for (int i = 0; i < GetComponentsInChildren<SpriteRenderer>().Length; i++)
                {
                    GetComponentsInChildren<SpriteRenderer>()[i].enabled = false;
                }
                StartCoroutine(StarShow(PlayerTs));
            }
        }
    }

    IEnumerator StarShow(Transform PlayerTs)
    {
        // Counts stars not yet arrived; startTs keeps every star until the final cleanup.
        int ListCount = count;


        for (int i = 0; i < count; i++)
        {

            GameObject go = Instantiate(circleModel);
            for (int j = 0; j < go.GetComponentsInChildren<SpriteRenderer>().Length; j++)
            {
                go.GetComponentsInChildren<SpriteRenderer>()[j].enabled = true;
            }
            if (go.GetComponent<UI2DSpriteAnimation>()) {

                go.GetComponent<UI2DSpriteAnimation>().enabled = false;
            }
            // Copies keep only their sprites: the collider is removed and any sprite animation is
            // disabled.
            Destroy(go.GetComponent<Collider2D>());

            go.transform.parent = StartParent;
            go.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            startTs.Add(go.transform);
            go.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }

        while (true)
        {

            for (var i = 0; i < startTs.Count; i++)
            {
                // The circle is centered on circleModel's position, not on this object's.
                Vector3 center = circleModel.transform.position;

                var _angle = angle / 180.0f * Mathf.PI;

                float x = center.x + r * Mathf.Cos(_angle);

                float y = center.y + r * Mathf.Sin(_angle);

                startTs[i].position = new Vector3(x, y, 0);

                // angle is a field that is never reset, so each star sits changeAngle past the
                // previous one, and one frame advances it by count * changeAngle; at 15 degrees
                // that is 24 * 15 = 360, so the ring keeps the same layout each frame.
                angle += changeAngle;
            }
			timer += Time.fixedDeltaTime;

			// Gives r = min(timer * OutSmooth, MaxRadious); with 0.02 s steps and OutSmooth 20, r
			// is 0.4, 0.8, 1.2 and so on, and the loop ends near 20. The first pass places every
			// star at the center, because r is still 0 there.
			r = Mathf.MoveTowards (0, MaxRadious, timer * OutSmooth);

			if (Mathf.Abs (r - MaxRadious) <= 0.1f) {
				break;
			}
			yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        while (true)
        {

            for (int i = 0; i < startTs.Count; i++)
            {
                // Step per fixed frame is InSmooth * 2 * fixedDeltaTime, for example 20 * 2 * 0.02
                // = 0.8 units.
                startTs[i].transform.position = Vector3.MoveTowards(startTs[i].transform.position, PlayerTs.position, InSmooth * 2 * Time.fixedDeltaTime);

                // The activeSelf check lets each star decrement ListCount only once.
                if (Vector2.Distance(startTs[i].transform.position, PlayerTs.position) <= 0.1f && startTs[i].gameObject.activeSelf)
                {

                    startTs[i].gameObject.SetActive(false);
                    ListCount--;
                }

            }
            // Every star has reached the player, so all stars and then this pickup are destroyed.
            if (ListCount < 1)
            {

                for (int i = 0; i < startTs.Count; i++)
                {
                    Destroy(startTs[i].gameObject);

                }
                startTs.Clear();
                break;
            }
            yield return new WaitForFixedUpdate();
        }



        Destroy(gameObject);

    }
}
