/*
 * Third-person orbit camera placed dis units behind its target each LateUpdate. A touch on the
 * right half of the screen, or the J and L keys, orbits it around the target, while its height
 * eases toward 3 and it keeps looking at the target.
 */
using System;
using UnityEngine;

[Serializable]
public class player_camera : MonoBehaviour
{
    public GameObject target;
    public float dis;
    public int screen_width;
    public Vector2 move_org;
    public Vector2 move_joy;
    public Vector2 move_dir;
    public bool move;

    void Start()
    {
        dis = 10;
        screen_width = Screen.width;
    }

    void LateUpdate()
    {
        transform.position = target.transform.position;
        // The orbit angle persists only through transform.forward, which the previous frame's
        // rotation and LookAt left behind.
        transform.position = transform.position - transform.forward * dis;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.touches[i].position.x > screen_width / 2)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                    move_org = Input.touches[i].position;
                move_joy = Input.touches[i].position;
                // move_org trails the finger, so the drag vector decays while the finger holds
                // still and the rotation slows to a stop.
                move_org = Vector2.Lerp(move_org, Input.touches[i].position, Time.deltaTime * 2);
                move_dir = move_org - Input.touches[i].position;
                // Clamping to ±40 caps touch rotation at 40 * 2.7 = 108 degrees per second.
                if (move_dir.x > 40) move_dir.x = 40;
                else if (move_dir.x < -40) move_dir.x = -40;
                move = true;
                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    move = false;
                    move_joy = move_org;
                }
            }
        }
        if (Input.touchCount == 0)
        {
            move = false;
            move_joy = move_org;
        }
        if (move)
            transform.RotateAround(target.transform.position, Vector3.up, -move_dir.x * Time.deltaTime * 2.7f);
        if (Input.GetKey(KeyCode.L))
            transform.RotateAround(target.transform.position, Vector3.up, 80 * Time.deltaTime);
        if (Input.GetKey(KeyCode.J))
            transform.RotateAround(target.transform.position, Vector3.up, -80 * Time.deltaTime);
        Vector3 camera_pos = transform.position;
        camera_pos.y = Mathf.Lerp(transform.position.y, 3, Time.deltaTime * 4);
        transform.position = camera_pos;
        transform.LookAt(target.transform);
    }
}
