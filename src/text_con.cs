/*
 * Shows the player's doom count, hit points against a maximum, and kill score on three text meshes
 * by reading static counters from other classes; Start finds the meshes and fills them, then
 * Update rewrites all three every frame.
 */
using UnityEngine;

[System.Serializable]
public class text_con : MonoBehaviour {
	public TextMesh text_mesh_doom;
	public TextMesh text_mesh_hp;
	public TextMesh text_mesh_score;
	
	public GameObject doom;
	public GameObject hp;
	public GameObject score;
	
	public virtual void  Start (){
		text_mesh_doom = (TextMesh) doom.GetComponent(typeof(TextMesh));
		text_mesh_doom.text = player_hp.doom.ToString("f0");
		text_mesh_hp = (TextMesh) hp.GetComponent(typeof(TextMesh));
		// The maximum shown is 9 when the rt_armor preference is 1 and 6 otherwise; a missing key
		// reads as 0, which gives 6.
		if(PlayerPrefs.GetInt("rt_armor")==1)
			text_mesh_hp.text = player_hp.player_hp_static.ToString("f0")+"/"+"9";
		else
			text_mesh_hp.text = player_hp.player_hp_static.ToString("f0")+"/"+"6";
		text_mesh_score = (TextMesh) score.GetComponent(typeof(TextMesh));
		text_mesh_score.text = reborn_con.killed.ToString("f0");
	}
	
	public virtual void  Update (){
		text_mesh_doom.text = player_hp.doom.ToString("f0");
		if(PlayerPrefs.GetInt("rt_armor")==1)
			text_mesh_hp.text = player_hp.player_hp_static.ToString("f0")+"/"+"9";
		else
			text_mesh_hp.text = player_hp.player_hp_static.ToString("f0")+"/"+"6";
		text_mesh_score.text = reborn_con.killed.ToString("f0");
	}
}
