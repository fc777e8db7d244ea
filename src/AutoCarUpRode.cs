/*
 * Sets an AutoCar's enviormentstate to UpRode while it is inside this trigger and back to Land
 * when it leaves.
 */
using UnityEngine;

public class AutoCarUpRode : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("AutoPlayer"))
		{
			other.GetComponent<AutoCar>().enviormentstate = AutoEnviormentState.UpRode;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag("AutoPlayer"))
		{
			other.GetComponent<AutoCar>().enviormentstate = AutoEnviormentState.Land;
		}
	}
}
