/*
 * Homing missile that accelerates, steers toward a target each frame and flies for at most 8
 * seconds. Hitting ground or an enemy tank spawns an explosion copy and destroys the missile; a
 * tank hit also takes 75 health and can knock a low tank upward.
 */
using System;
using UnityEngine;

[Serializable]
public class daodan_con : MonoBehaviour
{
    public GameObject daodan_smork;
    public GameObject daodan_bomb;
    public GameObject target;
    public float speed;
    public float left_time;
    public Vector3 daodan_dir;
    public float random_zhi;

    void Start()
    {
        speed = 20;
        left_time = 8;
        random_zhi = UnityEngine.Random.value;
    }

    void Update()
    {
        // Acceleration is 20 to 26 units per second squared, fixed per missile by random_zhi; for
        // example random_zhi 0.5 gives 20 * 1.15 = 23.
        speed += Time.deltaTime * 20 * (1.3f - random_zhi * 0.3f);
        if (target)
        {
            // Aims one unit above the target's origin.
            daodan_dir = target.transform.position + new Vector3(0, 1, 0) - transform.position;
            // Forward turns by at most 4 * deltaTime per frame, so the missile curves instead of
            // snapping onto the target.
            transform.forward = Vector3.MoveTowards(transform.forward, daodan_dir, Time.deltaTime * 4);
        }
        transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);
        if (left_time > 0)
            left_time -= Time.deltaTime;
        else
            do_death();
    }

    void do_death()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ground"))
        {
            GameObject bomb = (GameObject)UnityEngine.Object.Instantiate(daodan_smork, transform.position, daodan_smork.transform.rotation);
            bomb.SetActiveRecursively(true);
            Destroy(gameObject);
        }
        if (other.CompareTag("ai_tank"))
        {
            GameObject bomb = (GameObject)UnityEngine.Object.Instantiate(daodan_smork, transform.position, daodan_smork.transform.rotation);
            bomb.SetActiveRecursively(true);
            Destroy(gameObject);
            if (other.transform.position.y < 0.3f)
                other.gameObject.rigidbody.AddForceAtPosition(Vector3.up * 100, transform.position);
            ai_hp aihp = (ai_hp)other.GetComponent("ai_hp");
            aihp.tank_hp_last -= 75;
        }
    }
}
