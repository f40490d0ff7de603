/*
 * Opens a fixed web address when a left mouse click hits the collider of ab, tested with a camera
 * ray up to 20 units long.
 */
using UnityEngine;

public class ad: MonoBehaviour
{
	public GameObject ab;
	
	public void Update ()
	{
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 20)) {
			
	    		
	    			if (hit.collider == ab.collider) {
	    				
	    				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	    				
	    			}
	    			
	    		
			}
		}
	}
}
