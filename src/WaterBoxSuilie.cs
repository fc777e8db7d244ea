/*
 * Breaks apart when an object on layer 8 or 9 hits it. Each part in Bodys gets a Rigidbody2D if it
 * has none, a WaterBox, mass 0.5, and started fade and scale tweens, so each part needs TweenAlpha
 * and TweenScale. A random sound plays and the collider is removed, so this runs once. With
 * FloatingObject the object is deactivated after 2 seconds; otherwise it is destroyed after 1.2.
 */
using UnityEngine;

public class WaterBoxSuilie : MonoBehaviour {
	CarParent mCp;
	AutoCar mAutoCar;
	public GameObject[]Bodys;
	string[] audios=new string[]{"wooden_damage_3","wooden_damage_2","wooden_damage_1"};
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.layer==8)
		{
			AddRigibodyS();
			App.MgrAudio.MultPlay(audios[Random.Range(0,audios.Length)]);
			Destroy(GetComponent<Collider2D>());
			if(GetComponent<FloatingObject>())
			{
					App.MgrTool.YieldMethod(2f,()=>{
							gameObject.SetActive(false);
					});
			}
			else
			{
			Destroy(gameObject,1.2f);
			}
		}
		else if(other.gameObject.layer==9)
		{
			AddRigibodyS();
			App.MgrAudio.MultPlay(audios[Random.Range(0,audios.Length)]);
			Destroy(GetComponent<Collider2D>());
			if(GetComponent<FloatingObject>())
			{
				App.MgrTool.YieldMethod(2f,()=>{
					gameObject.SetActive(false);
				});
			}
			else
			{
			Destroy(gameObject,1.2f);
			}
		}
	}

	private void AddRigibodyS()
	{
		for (int i = 0; i < Bodys.Length; i++) {
			Rigidbody2D body=Bodys[i].GetComponent<Rigidbody2D>();
			if(body==null)
			{
				body=Bodys[i].AddComponent<Rigidbody2D>();
			}
			Bodys[i].AddComponent<WaterBox>();
			Bodys[i].GetComponent<TweenAlpha>().PlayForward();
			Bodys[i].GetComponent<TweenScale>().PlayForward();
			body.mass=0.5f;
		}
	}
}
