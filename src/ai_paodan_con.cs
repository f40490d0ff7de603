/*
 * Enemy shell that removes itself after 1.5 seconds, or when it hits ground or the player, where
 * it first plays a shared impact effect at its position; a player hit also costs one point of
 * static player health.
 */
using System;
using UnityEngine;

[Serializable]
public class ai_paodan_con : MonoBehaviour
{
    public GameObject paodan_smork;
    public GameObject paodan_suikuai;
    public float lefttime;

    void Start()
    {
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
        if (other.CompareTag("ground") || other.CompareTag("Player"))
        {
            if (paodan_smork && paodan_suikuai)
            {
                // The smoke object is shared and reused, so it is moved to the impact point before
                // being activated.
                paodan_smork.transform.position = transform.position;
                paodan_smork.SetActiveRecursively(true);
                paodan_suikuai.particleEmitter.Emit();
                paodan_smork.particleEmitter.Emit();
                paodan_smork.audio.Play();
            }
            if (other.CompareTag("Player"))
                player_hp.player_hp_static--;
            Destroy(gameObject);
        }
    }
}
