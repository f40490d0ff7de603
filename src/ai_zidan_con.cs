/*
 * Enemy bullet whose lifetime depends on its type: on expiry it is deactivated when isparticles is
 * set, otherwise destroyed. On touching ground or the player it places a smoke effect, adds a
 * spark on player hits, and destroys the zidan object.
 */
using System;
using UnityEngine;

[Serializable]
public class ai_zidan_con : MonoBehaviour
{
    public float left_time;
    public GameObject zidan_smork;
    public GameObject zidan;
    public GameObject zidan_spark;
    public bool isparticles;
    public int type;

    /// <summary>
    /// Runs on every activation, so a reused bullet gets a fresh timer; a type other than 0 to 2
    /// keeps whatever left_time it already had.
    /// </summary>
    void OnEnable()
    {
        if (type == 0)
            left_time = 1;
        else if (type == 1)
            left_time = 0.5f;
        else if (type == 2)
            left_time = 0.3f;
    }

    void Update()
    {
        if (left_time > 0)
            left_time -= Time.deltaTime;
        else
        {
            if (isparticles)
                gameObject.SetActiveRecursively(false);
            else
                Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ground"))
        {
            if (zidan_smork)
            {
                zidan_smork.transform.position = transform.position;
                Vector3 smork_pos = zidan_smork.transform.position;
                // Smoke is dropped onto the y = 0 plane even when the hit happened higher up.
                smork_pos.y = 0;
                zidan_smork.transform.position = smork_pos;
                zidan_smork.SetActiveRecursively(true);
            }
            Destroy(zidan);
        }
        if (other.CompareTag("Player"))
        {
            if (zidan_smork && zidan_spark)
            {
                zidan_smork.transform.position = transform.position;
                Vector3 smork_pos = zidan_smork.transform.position;
                smork_pos.y = 0;
                zidan_smork.transform.position = smork_pos;
                zidan_smork.SetActiveRecursively(true);
                zidan_spark.transform.position = transform.position;
                zidan_spark.SetActiveRecursively(true);
            }
            Destroy(zidan);
        }
    }
}
