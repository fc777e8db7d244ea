using UnityEngine;

/// <summary>
/// Sets the draw order of the particle renderer so the effect layers against sprites as set in
/// Order.
/// </summary>
public class ParTicleShowOrder : MonoBehaviour {
	public int Order;
	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder=Order;
	}
}
