/*
 * Drives an enemy tank. Two repeating timers pick a movement action from the distance to the
 * player and decide whether to fire. Update moves the body, turns the turret toward the player,
 * rights a tipped body and runs the machine gun while its timer lasts. Weapon 0 is the cannon, 1
 * the machine gun, 2 either one at random, and 3 a self-destruct that hides the tank and later
 * deducts 300 health through ai_hp.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tank_ai : MonoBehaviour
{
    public float dir_y;
    public int weapon;
    public float tank_speed;
    public float shecheng;
    public float ai_time;
    public float fire_time;
    public float paotai_speed;
    public GameObject tank_body;
    public GameObject tank_paotai;
    public GameObject paotai_body;
    public GameObject paodan;
    public GameObject tank_fire;
    public GameObject tank_fire_smork;
    public GameObject[] wheels;
    public GameObject player;
    public float dis;
    /// <summary>
    /// 0 slows to a stop, 1 drives while turning, 2 drives toward the player.
    /// </summary>
    public int action;
    public float random_zhi;
    public Vector3 tank_dir;
    public float move_speed;
    public Vector3 to_player_dir;
    public GameObject tank_jiqiang;
    public GameObject tank_zidan;
    public GameObject jiqiang_fire;
    /// <summary>
    /// Seconds until the next bullet is spawned while the gun runs.
    /// </summary>
    public float zidan_next;
    /// <summary>
    /// Seconds of machine-gun fire remaining; set by fire_ai and counted down in Update.
    /// </summary>
    public float jiqiang_chixu;
    public GameObject paodan_smork;
    public GameObject zidan_smork;
    public GameObject zidan_spark;
    public GameObject tank_bigboom;
    public GameObject tank_bigboom_suikuai;
    public GameObject tank_body_render;
    public GameObject shadow;

    void Start()
    {
        // Effect and projectile templates are hidden at start and then cloned or reactivated when
        // firing.
        if (paodan) paodan.active = false;
        if (tank_fire) tank_fire.SetActiveRecursively(false);
        if (tank_zidan) tank_zidan.active = false;
        if (paodan_smork) paodan_smork.SetActiveRecursively(false);
        if (zidan_smork) zidan_smork.SetActiveRecursively(false);
        if (zidan_spark) zidan_spark.SetActiveRecursively(false);
        if (tank_bigboom) tank_bigboom.SetActiveRecursively(false);
        player = GameObject.FindWithTag("Player");
        tank_dir = tank_body.transform.forward;
        // A starting value of 3 makes a machine-gun tank fire for three seconds as soon as it
        // appears.
        jiqiang_chixu = 3;
        action = 1;
        Main();
    }

    void ai()
    {
        dis = Vector3.Distance(tank_body.transform.position, player.transform.position);
        // Beyond range the tank chases. From 10 units up to range it idles 30%, circles 40% and
        // chases 30% of the time. Closer than 10 units it idles 30% and circles 70%.
        if (dis > shecheng)
            action = 2;
        else if (dis > 10)
        {
            random_zhi = UnityEngine.Random.value;
            if (random_zhi > 0.7f)
                action = 0;
            else if (random_zhi > 0.3f)
                action = 1;
            else if (random_zhi > 0)
                action = 2;
        }
        else if (dis > 0)
        {
            random_zhi = UnityEngine.Random.value;
            if (random_zhi > 0.7f)
                action = 0;
            else if (random_zhi > 0)
                action = 1;
        }
        // A fresh value drawn after the choice decides, in Update, which way action 1 turns.
        random_zhi = UnityEngine.Random.value;
    }

    void fire_ai()
    {
        dis = Vector3.Distance(tank_body.transform.position, player.transform.position);
        if (dis < shecheng)
        {
            if (weapon == 0)
                do_fire();
            // Weapon 1 only sets the gun timer to one second, which Update then spends firing.
            if (weapon == 1)
                jiqiang_chixu = 1;
            if (weapon == 2)
            {
                if (UnityEngine.Random.value > 0.5f)
                    jiqiang_chixu = 2;
                else
                    do_fire();
            }
            // Self-destruct has a 60% chance on each fire check while in range.
            if (weapon == 3 && UnityEngine.Random.value > 0.4f)
                StartCoroutine(bigboom());
        }
    }

    void Update()
    {
        dir_y = tank_body.transform.forward.y;
        to_player_dir = player.transform.position - tank_body.transform.position;
        if (action == 0)
        {
            move_speed = Mathf.Lerp(move_speed, 0, Time.deltaTime);
            tank_move();
        }
        else if (action == 1)
        {
            move_speed = Mathf.Lerp(move_speed, tank_speed, Time.deltaTime);
            if (random_zhi > 0.5f)
            {
                Vector3 body_angles = tank_body.transform.eulerAngles;
                // Turn rate scales with speed: at move_speed 5 the body yaws 30 degrees per
                // second.
                body_angles.y += Time.deltaTime * 6 * move_speed;
                tank_body.transform.eulerAngles = body_angles;
            }
            else
            {
                Vector3 body_angles = tank_body.transform.eulerAngles;
                body_angles.y -= Time.deltaTime * 6 * move_speed;
                tank_body.transform.eulerAngles = body_angles;
            }
            tank_move();
        }
        else if (action == 2)
        {
            move_speed = Mathf.Lerp(move_speed, tank_speed, Time.deltaTime);
            tank_dir = to_player_dir;
            // Forward moves at most 0.05 per frame toward the player, so turning speed depends on
            // frame rate.
            tank_body.transform.forward = Vector3.MoveTowards(tank_body.transform.forward, tank_dir, 0.05f);
            tank_move();
        }
        if (tank_paotai)
        {
            tank_paotai.transform.forward = Vector3.MoveTowards(tank_paotai.transform.forward, to_player_dir, paotai_speed);
            Vector3 paotai_forward = tank_paotai.transform.forward;
            // Flattening keeps the turret level while it tracks the player.
            paotai_forward.y = 0;
            tank_paotai.transform.forward = paotai_forward;
            // After a shot pushes the barrel back to z = -0.2, it slides forward at 2 units per
            // second and is back at 0 in 0.1 seconds.
            if (paotai_body.transform.localPosition.z < 0)
            {
                Vector3 paotai_pos = paotai_body.transform.localPosition;
                paotai_pos.z += Time.deltaTime * 2;
                paotai_body.transform.localPosition = paotai_pos;
            }
            else
            {
                Vector3 paotai_pos = paotai_body.transform.localPosition;
                paotai_pos.z = 0;
                paotai_body.transform.localPosition = paotai_pos;
            }
        }
        // If pitch or roll lies between 80 and 280 degrees (excluding exactly 180), the forward
        // vector is flattened. Setting forward rebuilds the rotation with world up, which stands
        // the body back up.
        if (tank_body.transform.eulerAngles.x > 80 && tank_body.transform.eulerAngles.x < 180 || tank_body.transform.eulerAngles.x > 180 && tank_body.transform.eulerAngles.x < 280 || tank_body.transform.eulerAngles.z > 80 && tank_body.transform.eulerAngles.z < 180 || tank_body.transform.eulerAngles.z > 180 && tank_body.transform.eulerAngles.z < 280)
        {
            Vector3 body_forward = tank_body.transform.forward;
            body_forward.y = 0;
            tank_body.transform.forward = body_forward;
        }
        if (weapon == 1 || weapon == 2)
        {
            if (jiqiang_chixu > 0)
            {
                do_jiqiang();
                jiqiang_chixu -= Time.deltaTime;
                zidan_next -= Time.deltaTime;
            }
            else
                shut_jiqiang();
        }
    }

    void tank_move()
    {
        // Moves along the body's own forward in world space, so the tank follows its heading even
        // on a slope.
        tank_body.transform.Translate(tank_body.transform.forward * Time.deltaTime * move_speed, Space.World);
    }

    void do_fire()
    {
        if (paodan)
        {
            tank_fire.SetActiveRecursively(true);
            tank_fire_smork.particleEmitter.Emit();
            // The clone starts at the template's muzzle position and is detached so it flies on
            // its own. It is launched with force proportional to range; for example shecheng 30
            // gives 2100.
            GameObject tank_paodan = (GameObject)UnityEngine.Object.Instantiate(paodan, paodan.transform.position, paodan.transform.rotation);
            tank_paodan.transform.parent = null;
            tank_paodan.active = true;
            tank_paodan.rigidbody.AddRelativeForce(Vector3.forward * shecheng * 70);
            if (tank_paotai)
            {
                Vector3 paotai_pos = paotai_body.transform.localPosition;
                paotai_pos.z = -0.2f;
                paotai_body.transform.localPosition = paotai_pos;
                tank_paotai.audio.Play();
            }
        }
    }

    void do_jiqiang()
    {
        // Emitter and sound are started only once per burst, not every frame.
        if (!tank_jiqiang.particleEmitter.emit)
        {
            tank_jiqiang.particleEmitter.emit = true;
            tank_jiqiang.audio.Play();
        }
        // Bullets spawn every 0.3 seconds, so a 2-second burst gives about seven.
        if (zidan_next <= 0)
        {
            GameObject tank_zidan_copy = (GameObject)UnityEngine.Object.Instantiate(tank_zidan, tank_zidan.transform.position, tank_zidan.transform.rotation);
            tank_zidan_copy.transform.parent = null;
            tank_zidan_copy.active = true;
            tank_zidan_copy.rigidbody.AddRelativeForce(Vector3.forward * 4000);
            zidan_next = 0.3f;
        }
        if (!jiqiang_fire.renderer.enabled)
            jiqiang_fire.renderer.enabled = true;
        else
        {
            // The flash shrinks at 20 units per second from scale 2 to 0 in 0.1 seconds, then
            // resets, which gives a flicker.
            if (jiqiang_fire.transform.localScale.x <= 0)
                jiqiang_fire.transform.localScale = new Vector3(2, 3, 2);
            else
                jiqiang_fire.transform.localScale -= new Vector3(1, 1, 1) * Time.deltaTime * 20;
            jiqiang_fire.transform.Rotate(-jiqiang_fire.transform.up * Time.deltaTime * 30);
        }
    }

    void shut_jiqiang()
    {
        if (tank_jiqiang.particleEmitter.emit)
        {
            tank_jiqiang.particleEmitter.emit = false;
            tank_jiqiang.audio.Stop();
        }
        if (jiqiang_fire.renderer.enabled)
            jiqiang_fire.renderer.enabled = false;
    }

    IEnumerator bigboom()
    {
        // The explosion is detached first so it stays in place when the tank is moved 100 units
        // down.
        tank_bigboom.transform.parent = null;
        tank_bigboom.transform.position = transform.position;
        tank_bigboom.SetActiveRecursively(true);
        tank_bigboom.particleEmitter.Emit();
        tank_bigboom_suikuai.particleEmitter.Emit();
        tank_bigboom.audio.Play();
        Vector3 hidden_pos = transform.position;
        hidden_pos.y = -100;
        transform.position = hidden_pos;
        shadow.SetActiveRecursively(false);
        // Health is taken one second later; if it falls to zero or below, ai_hp.Update then
        // destroys the tank's parent and counts a kill.
        yield return new WaitForSeconds(1);
        ai_hp ai_hp = (ai_hp)gameObject.GetComponent("ai_hp");
        ai_hp.tank_hp_last -= 300;
    }

    void Main()
    {
        InvokeRepeating("ai", UnityEngine.Random.value, ai_time);
        // The fire interval is offset by -1, 0 or 1 seconds, since integer Random.Range excludes
        // 2, and both timers first run within the first second.
        InvokeRepeating("fire_ai", UnityEngine.Random.value, fire_time + UnityEngine.Random.Range(-1, 2));
    }
}
