/*
 * Adds every child transform to CamreaTss, then spawns count copies of CameraPrefab at distinct
 * random entries. Each used point is removed so none repeats. The spawned copies become children
 * only after the list is built, so they are never candidates.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpwanCamera : MonoBehaviour {
	public GameObject CameraPrefab;
    public List<Transform> CamreaTss;
    public int count = 3;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < transform.childCount; i++)
        {
            CamreaTss.Add(transform.GetChild(i));
        }
        for(int i = 0; i < count; i++)
        {
            int index = UnityEngine.Random.Range(0, CamreaTss.Count);
            GameObject go=Instantiate(CameraPrefab, CamreaTss[index].position, Quaternion.identity);
            go.transform.parent = transform;
            // count must not exceed the number of entries, or Random.Range(0, 0) returns 0 and
            // indexing the empty list throws.
            CamreaTss.RemoveAt(index);
        }
	}


}
