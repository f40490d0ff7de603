/*
 * Keeps enemy tank numbers up as kills grow. A once-per-second count sets how many tanks are
 * missing, and Update starts one spawn coroutine at a time. Each coroutine picks a tank type by
 * kill count, chooses a spawn point away from the camera's view and waits two seconds before
 * allowing the next. killed is static, reset in Start and incremented by ai_hp when a tank dies.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class reborn_con : MonoBehaviour
{
    public GameObject[] reborn_pos;
	public int last_id;
	public static int killed = 0;
	public int next_tank_type;
	public GameObject[] tank_all;
	public int need_reborn;
	public bool ready_to_born = false;
	public GameObject new_tank;
	public int tank_num;
	public int maximum_tank;
	public Vector3 best_pos;

	void find_all_tank()
    {
		tank_num = GameObject.FindGameObjectsWithTag("ai_tank").Length;
        // The cap rises with kills; for 101 to 150 kills no branch matches, so the cap keeps its
        // previous value.
        if (killed <= 10)
            maximum_tank = 5;
        else if (killed <= 30)
            maximum_tank = 8;
        else if (killed <= 60)
            maximum_tank = 12;
        else if (killed <= 100)
            maximum_tank = 15;
        else if (killed > 150)
            maximum_tank = 20;
        // need_reborn is raised only here and lowered only by reborn, so it is not reduced when
        // tanks already exceed the cap.
        if (tank_num < maximum_tank)
            need_reborn = maximum_tank - tank_num;
    }

    void Start()
    {
        best_pos = new Vector3(170, 0, -161);
        killed = 0;
        find_best();
        for (int i = 0; i < tank_all.Length; i++)
            tank_all[i].SetActiveRecursively(false);
        ready_to_born = true;
        Main();
    }

    void Update()
    {
        // ready_to_born works as a lock so only one reborn coroutine runs at a time.
        if (need_reborn > 0 && ready_to_born == true)
        {
            StartCoroutine(reborn());
            ready_to_born = false;
        }
    }

    IEnumerator reborn()
    {
        // Integer Random.Range excludes its upper bound, so the first random tier yields only type
        // 0 and each later range stops one below its second argument.
        if (killed <= 5)
            next_tank_type = 0;
        else if (killed <= 15)
            next_tank_type = UnityEngine.Random.Range(0, 1);
        else if (killed <= 25)
            next_tank_type = UnityEngine.Random.Range(0, 2);
        else if (killed <= 35)
            next_tank_type = UnityEngine.Random.Range(0, 3);
        else if (killed <= 45)
            next_tank_type = UnityEngine.Random.Range(1, 4);
        else if (killed <= 55)
            next_tank_type = UnityEngine.Random.Range(2, 4);
        else if (killed > 55)
        {
            if (UnityEngine.Random.value > 0.5f)
                next_tank_type = 3;
            else
                next_tank_type = UnityEngine.Random.Range(1, 3);
        }
        find_best();
        new_tank = (GameObject)UnityEngine.Object.Instantiate(tank_all[next_tank_type], best_pos + new Vector3(UnityEngine.Random.Range(-2.1f, 2.1f), 3, UnityEngine.Random.Range(-2.1f, 2.1f)), tank_all[next_tank_type].transform.rotation);
        new_tank.SetActiveRecursively(true);
        need_reborn--;
        yield return new WaitForSeconds(2);
        ready_to_born = true;
    }

    void find_best()
    {
        // A random spawn point roughly in the camera's view direction (dot of at least 0.8) is
        // rejected, leaving best_pos from the previous call.
        int id = UnityEngine.Random.Range(0, reborn_pos.Length);
        Vector3 dir1 = reborn_pos[id].transform.position - Camera.main.transform.position;
        dir1.y = 0;
        dir1 = dir1.normalized;
        Vector3 dir2 = Camera.main.transform.forward;
        dir2.y = 0;
        float dot = Vector3.Dot(dir2, dir1);
        if (dot >= 0.8f)
            return;
        else
        {
            best_pos = reborn_pos[id].transform.position;
            // A point farther than 50 units from the camera is used once and then deactivated.
            if (Vector3.Distance(reborn_pos[id].transform.position, Camera.main.transform.position) > 50)
                reborn_pos[id].active = false;
        }
    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < reborn_pos.Length; i++)
            Gizmos.DrawIcon(reborn_pos[i].transform.position, "smork.tga");
    }

    void Main()
    {
        InvokeRepeating("find_all_tank", 0, 1);
    }
}
