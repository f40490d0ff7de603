/*
 * Handles title-screen touches by raycasting each one from the main camera; a touch that starts on
 * the play object darkens it and loads the loading scene, and one on the ad object opens a store
 * page.
 */
using UnityEngine;

[System.Serializable]
public class start_ui : MonoBehaviour {
	public GameObject play;
	public GameObject ad;
	public AudioClip botton_sound;
	
	public virtual void  Update (){
		for (int i= 0;i<Input.touchCount;i++) {
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.touches[i].position.x,Input.touches[i].position.y,0));
			RaycastHit hit2 = new RaycastHit();
			// Rays reach at most 20 units, so buttons farther from the camera are not hit.
			Physics.Raycast(ray,out hit2,20);
			
			if(Input.touches[i].phase==TouchPhase.Began){
				if (hit2.collider==play.collider){
					AudioSource.PlayClipAtPoint(botton_sound,transform.position,1f);
					play.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
					// The field is static, so its value survives the scene load below.
					loadlevel_new.level_name = "prefabs";
					Application.LoadLevel("loading");
				}
				else if(hit2.collider==ad.collider){
					AudioSource.PlayClipAtPoint(botton_sound,transform.position,1f);
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.aircraftcombat");
				}
			}
			
			if(Input.touches[i].phase==TouchPhase.Ended){
				play.renderer.material.color = new Color(0,0,0,0);
			}
		}
	}
}
