/*
 * Player shell with a 1.5-second lifetime that spawns an explosion copy on hitting ground or an
 * enemy tank. On tanks it also applies randomized damage and lifts a tank that sits low.
 */
using System;
using UnityEngine;

[Serializable]
public class paodan_con : MonoBehaviour
{
    public GameObject paodan_smork;
    public float lefttime;
    public int damage;

    void Start()
    {
        // The rt_attack preference doubles base damage from 30 to 60.
        if (PlayerPrefs.GetInt("rt_attack") == 1)
            damage = 60;
        else
            damage = 30;
        lefttime = 1.5f;
    }

    void Update()
    {
        if (lefttime > 0)
            lefttime -= Time.deltaTime;
        else
            Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ground"))
        {
            GameObject bomb = (GameObject)UnityEngine.Object.Instantiate(paodan_smork, transform.position, paodan_smork.transform.rotation);
            bomb.SetActiveRecursively(true);
            Destroy(gameObject);
        }
        if (other.CompareTag("ai_tank"))
        {
            GameObject bomb = (GameObject)UnityEngine.Object.Instantiate(paodan_smork, transform.position, paodan_smork.transform.rotation);
            bomb.SetActiveRecursively(true);
            if (other.transform.position.y < 0.3f)
                other.gameObject.rigidbody.AddForceAtPosition(Vector3.up * 100, transform.position);
            Destroy(gameObject);
            ai_hp ai_hp = (ai_hp)other.GetComponent("ai_hp");
            // Damage is a float in [damage, 1.8 * damage], truncated after the subtraction; with
            // damage 30, a tank at 100 drops to between 46 and 70.
            ai_hp.tank_hp_last = (int)(ai_hp.tank_hp_last - UnityEngine.Random.Range(damage, damage + damage * 0.8f));
        }
    }
}
