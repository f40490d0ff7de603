/*
 * Tracks an enemy tank's remaining health. Once it reaches zero, it frees the animated materials,
 * heals the player by one point up to a cap, destroys the parent object and adds to reborn_con's
 * kill count.
 */
using System;
using UnityEngine;

[Serializable]
public class ai_hp : MonoBehaviour
{
    public int tank_hp;
    public int tank_hp_last;
    public GameObject texani_obj;
    public GameObject texani_obj2;

    void Awake()
    {
        // Damage sources subtract from tank_hp_last, so it starts as a copy of the configured
        // maximum.
        tank_hp_last = tank_hp;
    }

    void Update()
    {
        if (tank_hp_last <= 0)
        {
            if (texani_obj) UnityEngine.Object.Destroy(texani_obj.renderer.material);
            if (texani_obj2) UnityEngine.Object.Destroy(texani_obj2.renderer.material);
            if (PlayerPrefs.GetInt("rt_armor") == 1)
            {
                if (player_hp.player_hp_static < 9)
                    player_hp.player_hp_static++;
            }
            else
            {
                if (player_hp.player_hp_static < 6)
                    player_hp.player_hp_static++;
            }
            UnityEngine.Object.Destroy(transform.parent.gameObject);
            reborn_con.killed++;
        }
    }
}
