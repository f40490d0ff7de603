/*
 * Handles touches on the in-game and end-screen buttons: each new touch is raycast up to 20 units
 * and compared against every button collider, while any ending touch clears all highlight tints.
 * Pausing freezes play through Time.timeScale and swaps the pause button for continue, home and
 * retry. Home and retry store a scene name in loadlevel_new's static field and load the loading
 * scene, which then opens that scene.
 */
using UnityEngine;
public class game_ui: MonoBehaviour
{
	public GameObject continiue_button;
	public GameObject pause_button;
	public GameObject home_button;
	public GameObject retry_button;
	public GameObject doom_button;
	public player_tank_con player_tank_con;
	public GameObject final_score_all;
	public GameObject final_home;
	public GameObject final_retry;
	public GameObject final_new;
	public AudioClip botton_sound;
	/// <summary>
	/// Starts in the unpaused layout, with only the pause button shown among the pause controls.
	/// </summary>
	public void Start ()
	{
		pause_button.active = true;
		continiue_button.active = false;
		home_button.active = false;
		retry_button.active = false;
	}
	
	public void Update ()
	{
	
		 // Every active touch is handled separately, so two fingers can press two buttons in the
		 // same frame.
		 for (int i = 0; i < Input.touchCount; ++i) {
        Ray ray = Camera.main.ScreenPointToRay (new Vector3(Input.touches[i].position .x, Input.touches[i].position.y, 0));
        RaycastHit hit;
		if(Input.touches[i].phase == TouchPhase.Began) {
        if(Physics.Raycast (ray, out hit, 20)) {
        	if(hit.collider == continiue_button.collider) {
        		AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
        		// Tints the pressed button to mark it until the touch ends.
        		continiue_button.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
        		
        			Time.timeScale=1;
        			pause_button.active = true;
					continiue_button.active = false;
					home_button.active = false;
					retry_button.active = false;
					
					
    			
    		}
    		if(hit.collider == pause_button.collider) {
    			AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
    			pause_button.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
    			pause_button.active = false;
				continiue_button.active = true;
				home_button.active = true;
				retry_button.active = true;
				// A timeScale of 0 stops time-based movement and physics, but this Update keeps
				// running, so continue can still be tapped.
				Time.timeScale=0;
    		}
    		if(hit.collider == home_button.collider) {
    			AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
    			home_button.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
    			
    			
					// The time scale is reset before leaving because it is global and would
					// otherwise stay at 0 in the next scene.
					Time.timeScale=1;
					loadlevel_new.level_name = "start_01";
				Application.LoadLevel("loading");
    			
    		}
    		if(hit.collider == retry_button.collider) {
    			AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
    			retry_button.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
    			
    			Time.timeScale=1;
    			loadlevel_new.level_name = "prefabs";
				Application.LoadLevel("loading");
    			
    		}
    		// Charge limits and the effect of this button are handled in player_tank_con.do_doom.
    		if(hit.collider == doom_button.collider) {
    			AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
    			doom_button.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
    			player_tank_con.do_doom();
    		
    		}
    		
    		if(hit.collider == final_home.collider) {
    			AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
    			final_home.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
    			
    			
				loadlevel_new.level_name = "start_01";
			Application.LoadLevel("loading");
    			
    		}
    		
    		if(hit.collider == final_retry.collider) {
    			AudioSource.PlayClipAtPoint(botton_sound, transform.position, 1.0f);
    			final_retry.renderer.material.color = new Color(0.2f,0.15f,0.15f,0);
    			
    			
    			loadlevel_new.level_name = "prefabs";
				Application.LoadLevel("loading");
    			
    		}
    		
    		
		}
		}
		
	
	// This is checked for every touch, so lifting any finger clears the tint on all buttons, not
	// only on the one it pressed.
	if(Input.touches[i].phase == TouchPhase.Ended) {
    		//结束后关闭红色选中框
    		continiue_button.renderer.material.color = new Color(0,0,0,0);
    		pause_button.renderer.material.color = new Color(0,0,0,0);
    		home_button.renderer.material.color = new Color(0,0,0,0);
    		retry_button.renderer.material.color = new Color(0,0,0,0);
    		doom_button.renderer.material.color = new Color(0,0,0,0);
    		
    		final_home.renderer.material.color = new Color(0,0,0,0);
    		final_retry.renderer.material.color = new Color(0,0,0,0);
    		
		}
		
		
		
		
		}
	}
}
