/*
 * Stretches this object's y scale each frame to the distance of the first hit along its up axis,
 * within 10000 units.
 */
using UnityEngine;

public class red_ray: MonoBehaviour
{

	
	public void Update ()
	{
		RaycastHit hit;
		Physics.Raycast(this.transform.position, this.transform.up, out hit, 10000);
		Vector3 scale = this.transform.localScale;
		scale.y = hit.distance;
		this.transform.localScale = scale;
	
	}
}
