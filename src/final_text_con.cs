/*
 * Fills the end-screen texts with the saved best and the current kill count, and once the count
 * passes the saved best it saves the new best and shows new_text.
 */
using UnityEngine;

public class final_text_con: MonoBehaviour
{
	public TextMesh text_mesh_best;
	public TextMesh text_mesh_score;
	public GameObject best;
	public GameObject score;
	//是否创造新纪录
	public GameObject new_text;
	
	public void Start ()
	{
		text_mesh_best = best.GetComponent(typeof(TextMesh)) as TextMesh;
        // The best text is set only here, so it keeps showing the earlier record even after a new
        // best is saved.
        text_mesh_best.text = PlayerPrefs.GetInt("best").ToString("f0");
		text_mesh_score = score.GetComponent(typeof(TextMesh)) as TextMesh;
        text_mesh_score.text = reborn_con.killed.ToString("f0");
	}
	
	public void Update ()
	{
		text_mesh_score.text = reborn_con.killed.ToString("f0");
		if(PlayerPrefs.GetInt("best") < reborn_con.killed) {
			PlayerPrefs.SetInt("best", reborn_con.killed);
			if(!new_text.renderer.enabled)
				new_text.renderer.enabled = true;
		
		}
	
	}
}
