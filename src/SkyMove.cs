/*
 * Sets CarParent's reviseMaxAngel to 135 while the player is inside this trigger and to 85 on
 * exit. While inside, it shifts the camera's Z offset to Zoffset at horizontal speeds of at least
 * ChangeSpeed, and back to 0 otherwise. On exit it eases the offset to 0 with twice Smooth.
 */
using UnityEngine;

public class SkyMove : MonoBehaviour {
	CameraFollowCar followCar;
	public float ChangeSpeed=10;
	public float Zoffset=8;
	public float Smooth=1;
	// Use this for initialization
	void Start () {
		followCar=FindObjectOfType<CameraFollowCar>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			other.GetComponent<CarParent>().reviseMaxAngel=135;
		}
	}
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "Player") {
			if(Mathf.Abs(other.GetComponent<Rigidbody2D>().velocity.x)>=ChangeSpeed)
			{
				followCar.ZoffsetChange(Zoffset,Smooth);

			}
			else{
				if (other.tag == "Player") {
					followCar.ZoffsetChange(0,Smooth);
				}
			}
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Player") {
			followCar.ZoffsetChange (0, Smooth*2);
			other.GetComponent<CarParent>().reviseMaxAngel=85;
		}
	}
}
