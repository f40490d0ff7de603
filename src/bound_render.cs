/*
 * Reveals the aa object for one second after a Player-tagged object collides with this one, fading
 * its material alpha with the remaining time and hiding its renderer when the time runs out.
 */
using UnityEngine;

public class bound_render: MonoBehaviour
{
	public GameObject aa;
	public float show_bound_time;
	
	public void Update ()
	{  
		if(show_bound_time>0) {
			if(!aa.renderer.enabled)
				 aa.renderer.enabled = true;
			Color bound_color = aa.renderer.material.color;
			bound_color.a = show_bound_time; 
			aa.renderer.material.color = bound_color;
			show_bound_time -= Time.deltaTime;
			
		}
		else
			if(aa.renderer.enabled)
				aa.renderer.enabled = false;
	
	
	}
	
	public void OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.CompareTag("Player"))
			show_bound_time = 1;
	
	}
}
