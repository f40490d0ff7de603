/*
 * Keeps shadow on the ground plane with a level heading; every 2 s, after a random first delay, it
 * is snapped back under its parent before being flattened again.
 */
using UnityEngine;

public class shadow_con: MonoBehaviour
{
	public GameObject shadow;
	public void Update ()
	{
		Vector3 pos = shadow.transform.position;
		pos.y = 0;
		shadow.transform.position = pos;
		Vector3 forward = shadow.transform.forward;
		forward.y = 0;
		shadow.transform.forward = forward;
	
	}
	
	public void reset () {
		shadow.transform.localPosition = Vector3.zero;
		shadow.transform.localEulerAngles = Vector3.zero;
	}
	
	public void Start () {
		InvokeRepeating("reset", Random.value, 2);
	}
}
