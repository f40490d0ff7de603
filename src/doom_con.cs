/*
 * Removes its object one second after Start by counting lastTime down each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class doom_con : MonoBehaviour
{
    public float lastTime;

    void Start()
    {
        lastTime = 1;
    }

    void Update()
    {
        lastTime -= Time.deltaTime;
        if (lastTime <= 0)
            Destroy(gameObject);
    }
}
