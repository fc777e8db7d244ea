/*
 * Animates a spring bridge and launches cars off it. Every frame, UpdateSpring places the spring
 * sprites between DownBridge and UpBridge and tilts them by UpBridge's rise. When UpBridge hits
 * DownBridge, ISDown is set, the scene's auto cars are gathered, and the joint is stiffened for
 * one second. While ISDown holds, a player or auto car that entered TestInGm and is above UpBridge
 * is pushed up through carUpMove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SpringBridge : MonoBehaviour {
	public GameObject UpBridge;
	public GameObject DownBridge;
	public GameObject TestInGm;
	/// <summary>
	/// The x part is the sideways push and is zeroed when the car's horizontal speed exceeds 5.
	/// Xforce keeps its starting value so it can be restored. The y part is the upward push.
	/// </summary>
	public Vector2 AddYForce = new Vector2(10, 500);
	public Transform[] LeftSpring;
	public Transform[] RightSpring;
	public float RotateSmooth=20;

	bool ISDown;
	private float Xforce;
	private float LeftPos;
	private float RightPos;
	float UpBridgeStartPos;

	CarParent car;

	bool mPlayerIn;
	List<AutoCar>AutoCars=new List<AutoCar>();
	// Use this for initialization
	void Start () {
		LeftPos = LeftSpring [0].position.x;
		RightPos = RightSpring [0].position.x;
		UpBridgeStartPos=  UpBridge.transform.position.y;
		Xforce=AddYForce.x;
		Collider2DEvent.Get(UpBridge).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other)
		{
			if (other.gameObject == DownBridge) 
			{
				car=FindObjectOfType<CarParent>();
				// Copies every AutoCar in the scene into AutoCars. Only those with InSpring set
				// are launched in UpdateSpring.
				for(int i=0;i<FindObjectsOfType<AutoCar>().Length;i++)
				{
					AutoCars.Add(FindObjectsOfType<AutoCar>()[i]);
				}
				ISDown=true;
			// The joint stays at frequency 5 for one second, then SpringBeBack sets it to 1.5.
			DownBridge.GetComponent<SpringJoint2D>().frequency=5;
			StartCoroutine(SpringBeBack());

			}
		};
		Collider2DEvent.Get(UpBridge).Event_ColliderExit2D += delegate(GameObject go, Collision2D other)
		{
			if (other.gameObject == DownBridge) {
				ISDown=false;
			}
		};
		Collider2DEvent.Get(TestInGm).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
		{
			 if(other.CompareTag("Player"))
			{
				mPlayerIn=true;
			}
			if(other.CompareTag("AutoPlayer"))
			{
				AutoCar auto=other.GetComponent<AutoCar>();
				if(!AutoCars.Contains(auto))
				{
					
					AutoCars.Add(auto);
				}
				auto.InSpring=true;
			}
		};
		Collider2DEvent.Get(TestInGm).Event_TriggerExit2D += delegate(GameObject go, Collider2D other)
		{
			if(other.CompareTag("Player"))
			{
				mPlayerIn=false;
			}
			if(other.CompareTag("AutoPlayer"))
			{
				other.GetComponent<AutoCar>().InSpring=false;
			}
		};
	}
	
	// Update is called once per frame
	void Update () {
		UpdateSpring ();
	}

	void UpdateSpring()
	{
		float dis = UpBridge.transform.position.y - DownBridge.transform.position.y;
		// The loop runs with i = 0 and 2, placing springs 0 and 1 at a quarter of the gap and
		// springs 2 and 3 at three quarters. For example, a gap of 8 puts them 2 and 6 above
		// DownBridge. Both arrays need at least four entries.
		for (int i = 0; i < 4; i+=2) {
			LeftSpring [i].position =new Vector2(LeftPos, DownBridge.transform.position.y+dis/4*(i+1));
			LeftSpring [i+1].position = new Vector2(LeftPos, DownBridge.transform.position.y+dis/4*(i+1)); 
			RightSpring [i].position = new Vector2(RightPos, DownBridge.transform.position.y+dis/4*(i+1)) ;
			RightSpring [i+1].position = new Vector2(RightPos, DownBridge.transform.position.y+dis/4*(i+1)) ;

			// Tilt equals UpBridge's rise from its start height times RotateSmooth, and the two
			// springs of a pair get opposite signs. For example, a rise of 0.5 with 20 gives 10
			// and -10 degrees.
			LeftSpring [i].rotation = Quaternion.Euler (0, 0, (UpBridge.transform.position.y-UpBridgeStartPos) * -RotateSmooth);
			LeftSpring [i+1].rotation = Quaternion.Euler (0, 0,(UpBridge.transform.position.y-UpBridgeStartPos)*RotateSmooth);
			RightSpring [i].rotation = Quaternion.Euler (0, 0, (UpBridge.transform.position.y-UpBridgeStartPos) * -RotateSmooth);
			RightSpring [i+1].rotation = Quaternion.Euler (0, 0, (UpBridge.transform.position.y-UpBridgeStartPos) * RotateSmooth);
		}
		if (ISDown) {
			if(mPlayerIn)
			{

				if(car.transform.position.y>UpBridge.transform.position.y)
				{
					if(Mathf.Abs(car.CarBody.velocity.x)>5)
					{
						AddYForce.x=0;
					}
					else
					{
						AddYForce.x=Xforce;
					}
					StartCoroutine(car.carUpMove(1f, AddYForce));
					App.MgrAudio.Play("spring_boing",false);
					// Cleared so the player is launched once per entry; only a new TestInGm entry
					// sets it again.
					mPlayerIn=false;
				}
			}
			for(int i=0;i<AutoCars.Count;i++)
			{
				if(AutoCars[i].InSpring)
				{
					if(AutoCars[i].transform.position.y>UpBridge.transform.position.y)
					{
						if(Mathf.Abs(AutoCars[i].CarBody.velocity.x)>5)
						{
							AddYForce.x=0;
						}
						else
						{
							AddYForce.x=Xforce;
						}
						if(AutoCars[i].GetComponent<Renderer>().isVisible)
						App.MgrAudio.Play("spring_boing",false);
						StartCoroutine(AutoCars[i].carUpMove(1f, AddYForce));
						// Same one-launch rule for each auto car: InSpring is set again only when
						// the car re-enters TestInGm.
						AutoCars[i].InSpring=false;
					}
				}
			}
		
		}
		
	}

	IEnumerator SpringBeBack()
	{
		yield return new WaitForSeconds(1);
		DownBridge.GetComponent<SpringJoint2D>().frequency=1.5f;
	}
}
