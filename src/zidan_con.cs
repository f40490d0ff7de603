/*
 * Counts down a bullet's lifetime and handles what it touches: the ground leaves smoke, and an
 * ai_tank gets a spark, smoke and 9 damage, after which zidan is destroyed.
 */
using UnityEngine;

public class zidan_con: MonoBehaviour
{
	public float left_time;
	public GameObject zidan_smork;
	public GameObject zidan;
	public GameObject zidan_spark;
	
	public void Start ()
	{
	
	}
	
	public void Update ()
	{
		// Destroys the whole object once left_time runs out, whether or not it hit anything.
		if(left_time>0)
			left_time-= Time.deltaTime;
		else	
			Destroy(this.gameObject);
	
	
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("ground"))
			{
				GameObject smork_copy = Instantiate(zidan_smork, this.transform.position, zidan_smork.transform.rotation) as GameObject;
				Vector3 pos = smork_copy.transform.position;
				// The smoke is dropped to ground level whatever the impact height.
				pos.y = 0;
				smork_copy.transform.position = pos;
				smork_copy.SetActiveRecursively(true);
				Destroy(zidan);
		}

		if(other.CompareTag("ai_tank")) {
		
			GameObject spark_copy = Instantiate(zidan_spark, this.transform.position, zidan_spark.transform.rotation) as GameObject;
			spark_copy.SetActiveRecursively(true);
			
			GameObject smork_copy = Instantiate(zidan_smork, this.transform.position, zidan_smork.transform.rotation) as GameObject;
			Vector3 pos = smork_copy.transform.position;
			pos.y = 0;
			smork_copy.transform.position = pos;
			smork_copy.SetActiveRecursively(true);
			ai_hp ai_hp = other.GetComponent("ai_hp") as ai_hp;
			// Damage goes through ai_hp.tank_hp_last, the same field that do_doom lowers by 900.
			ai_hp.tank_hp_last = ai_hp.tank_hp_last -9;
			Destroy(zidan);
		
		
		}
	}
}
