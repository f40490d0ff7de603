/*
 * Caps the shared static health at an armor-dependent maximum, and once it drops to zero swaps the
 * game UI for the final UI and saves the unspent doom charges.
 */
using UnityEngine;

public class player_hp: MonoBehaviour
{
	public int hp;
	public static int player_hp_static;
	public static int doom;
	
	public GameObject game_ui;
	public GameObject final_ui;
	public int max_hp;
	
	public void Start ()
	{
		hp = 6;
		player_hp_static = 6;
		// Each run adds one charge to the saved count.
		doom = PlayerPrefs.GetInt("doom")+1;
		if(PlayerPrefs.GetInt("rt_armor")==1)
			max_hp=9;
		else
			max_hp=6;
		final_ui.SetActiveRecursively(false);
	
	}
	
	public void Update ()
	{
		hp = player_hp_static;
	
		if(player_hp_static>=max_hp)
		{
			player_hp_static = max_hp;
		}
		else if(player_hp_static<=0)
		{
			this.game_ui.SetActiveRecursively(false);
			final_ui.SetActiveRecursively(true);
			PlayerPrefs.SetInt("doom",Mathf.Clamp(doom-1,0,999));
			this.gameObject.active = false;
		}
	}
}
