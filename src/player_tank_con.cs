/*
 * Drives the player tank from touch, keyboard and axis input: the left half of the screen acts as
 * a floating joystick, the right half fires the cannon, and keys choose and fire the cannon, the
 * machine gun or a missile salvo. Movement steers tank_body toward the input direction in camera
 * space and lets speed decay when idle, while the turret follows the camera's heading. Upgrade
 * flags read from PlayerPrefs in Start set speed, reload and shell force, and do_doom spends a
 * charge from player_hp to damage every enemy with the ai_tank tag.
 */
using UnityEngine;
using System.Collections;

public class player_tank_con: MonoBehaviour
{
	public GameObject paotai;
	public GameObject paotai_body;
	public GameObject tank_body;
	public float tank_speed;
	public float tank_speed_max;
	public Vector3 tank_dir;
	
	//摄像机
	public Camera camera_player;
	
	//粒子屏蔽
	public GameObject tank_fire_smork;
	public GameObject tank_smork;
	
	//炮弹请求相关
	public GameObject paodan_fire;
	public GameObject paodan;
	/// <summary>
	/// Seconds until the cannon may fire again; Update counts it down each frame and do_fire sets
	/// it to reload_speed.
	/// </summary>
	public float paodan_next=0;
	//机枪相关
	public GameObject tank_jiqiang;
	public GameObject tank_zidan;
	public GameObject jiqiang_fire;
	//导弹相关
	public GameObject tank_daodan;
	public GameObject tank_daodan_smork;
	
	//杀伤弹
	public GameObject tank_doom;
	public GameObject daodan_smork;
	
	//触屏屏幕设置
	public int screen_width;
	public int screen_height;
	
	//触屏移动相关变量
	public Vector2 move_org;
	public Vector2 move_joy;
	public Vector2 move_dir;
	public bool move;
	
	//选择武器
	public int weapon;
	
	//子弹的间隔时间
	public float zidan_next=0;
	
	//导弹剩余
	public int daodan_left=40;
	
	//射击频率
	public float reload_speed;
	
	//射击的距离
	public int range;
	
	public void Start ()
	{
		// Screen size is cached once, so the left/right touch split uses the size the screen had
		// at start.
		screen_width = Screen.width;
		screen_height = Screen.height;
	
		paodan.active = false;
		tank_zidan.active = false;
		tank_daodan.active = false;
		
		tank_doom.SetActiveRecursively(false);
		paodan_next = 0;
        
		if(PlayerPrefs.GetInt("rt_speed")==1)
			tank_speed = 7;
		else
			tank_speed = 5;
		// This speed is restored whenever input moves the tank, because idle frames decay
		// tank_speed toward 0.
		tank_speed_max = tank_speed;
		if(PlayerPrefs.GetInt("rt_reload")==1)
			reload_speed = 0.15f;
		else
			reload_speed = 0.25f;
		if(PlayerPrefs.GetInt("rt_range")==1)
			range = 8000;
		else
			range = 7000;
	}
	
	public void Update ()
	{
		
		if(paodan_next>0)
			paodan_next -= Time.deltaTime;

		
		// Cycles weapon through 0, 1, 2 and back to 0.
		if(Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown("escape")) {
			if(weapon<2) 
				weapon ++;
			else
				weapon = 0;
			
		}
		
		
		for (int i = 0; i < Input.touchCount; ++i) {
			
		 // A touch exactly on the middle column belongs to neither half.
		 if(Input.touches[i].position.x<screen_width/2) {
   
				// The joystick anchor is placed where the finger first lands.
				if(Input.touches[i].phase == TouchPhase.Began) 
					move_org = Input.touches[i].position;
				move_joy = Input.touches[i].position;
				
				// The squared pixel distance divided by the screen width acts as a dead zone: on
				// an 800-pixel-wide screen a 29-pixel drag (841/800) moves the tank and a 28-pixel
				// drag (784/800) does not.
				if((move_org - Input.touches[i].position).sqrMagnitude /screen_width >1 ) { 
					
					// Pulls the anchor toward the finger each frame, so during a long drag the
					// joystick centre slowly follows the finger.
					move_org = Vector2.Lerp(move_org, Input.touches[i].position, Time.deltaTime*2);
					
					// Points from the finger to the anchor; the sign is flipped when this becomes
					// tank_dir.
					move_dir = (move_org - Input.touches[i].position).normalized; 
					move = true;
				}
				
				if(Input.touches[i].phase == TouchPhase.Ended) {
					move = false;
					move_joy = move_org;
					
				}
			}
			else if(Input.touches[i].position.x>screen_width/2)
				if(Input.touches[i].phase == TouchPhase.Began) 
					do_fire();
			
		}
		
		//判定是否撤销摇感器效果
		if(Input.touchCount==0) {
			// Releases the joystick whenever no finger is down.
			move = false;
			move_joy = move_org;
		}
		if(move) {
			// Screen-drag x and y map to the camera's x and z axes, and the height is then dropped
			// so the tank stays level.
			tank_dir = camera_player.transform.TransformDirection(new Vector3(-move_dir.x, 0, -move_dir.y)).normalized;
			tank_dir.y = 0;
			tank_speed = tank_speed_max;
			
			//顺滑的坦克转角
			tank_body.transform.forward = Vector3.Lerp(tank_body.transform.forward, tank_dir, Time.deltaTime*10);

			tank_smork.particleEmitter.emit = true;
		}
		
		else if(Input.GetAxis("Horizontal")!=0 ||Input.GetAxis("Vertical")!=0) {
			tank_dir = camera_player.transform.TransformDirection(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"))).normalized; 
			tank_dir.y = 0;
			tank_speed = tank_speed_max;
			//顺滑的坦克转角
			tank_body.transform.forward = Vector3.Lerp(tank_body.transform.forward, tank_dir, Time.deltaTime*10);

			tank_smork.particleEmitter.emit = true;
		}
		else {
		
			// Without input the tank coasts to a stop instead of halting at once.
			tank_speed = Mathf.Lerp(tank_speed, 0, Time.deltaTime*4);
			tank_smork.particleEmitter.emit = false;
		}
		
		tank_move();
		// The fast lerp followed by zeroing y keeps the turret turning only around the vertical
		// axis.
		paotai.transform.forward = Vector3.Lerp(paotai.transform.forward, camera_player.transform.forward, Time.deltaTime*40);
		Vector3 paotai_forward = paotai.transform.forward;
		paotai_forward.y = 0;
		paotai.transform.forward = paotai_forward;
		
		
		//屏蔽射击
		if(Input.GetKeyDown("space")) {
			if(weapon==0) {
				do_fire();
			
			
			}
			
			else if(weapon==2) {
				StartCoroutine(do_daodan());
			};
		}
		
		
		// The machine gun is called on every frame space is held; do_jiqiang limits it to one
		// bullet per 0.15 s.
		if(Input.GetKey("space")&& weapon==1) {
		
			do_jiqiang();
		}
		// Releasing space shuts the gun down whatever weapon is selected.
		if(Input.GetKeyUp("space"))
			shut_jiqiang();
		
		
		if(Input.GetKeyDown(KeyCode.Q)) 
			do_doom();
			
		if(zidan_next>0)
			zidan_next-= Time.deltaTime;
		// Recoil recovery: do_fire sets the barrel body back to z -0.2, and it returns at 2 units
		// per second, taking about 0.1 s, before being clamped to 0.
		if(paotai_body.transform.localPosition.z<0) {
			Vector3 body_pos = paotai_body.transform.localPosition;
			body_pos.z += Time.deltaTime*2;
			paotai_body.transform.localPosition = body_pos;
		}
		else {
			Vector3 body_pos = paotai_body.transform.localPosition;
			body_pos.z = 0;
			paotai_body.transform.localPosition = body_pos;
		}
	
 	}
 	
 	public void tank_move(){
		// Moves along the body's current forward in world space, so turning the body is what
		// steers the tank.
		tank_body.transform.Translate(tank_body.transform.forward*Time.deltaTime*tank_speed, Space.World);
 	}
	
 	public void do_fire() {
 		
 		// Shots that arrive while paodan_next is positive are ignored, so touch fire and space
 		// fire share one cooldown.
 		if(paodan_next<=0) {
 			paodan_fire.SetActiveRecursively(true);
			tank_fire_smork.particleEmitter.Emit();
			// Clones the hidden template shell at its position and detaches the clone, so it flies
			// independently of the turret.
			GameObject paodan_copy = Instantiate(paodan, paodan.transform.position, paodan.transform.rotation) as GameObject;
 			paodan_copy.transform.parent = null;
 			paodan_copy.active = true;
 			// range is applied as a one-time force, so the upgrade (8000 instead of 7000) launches
 			// shells harder rather than setting a distance.
 			paodan_copy.rigidbody.AddRelativeForce(Vector3.forward*range);
 			
 			
 			Vector3 body_pos = paotai_body.transform.localPosition;
 			body_pos.z = -0.2f;
 			paotai_body.transform.localPosition = body_pos;
 			paodan_next = reload_speed;
 		}
 		
 		
 	}
 	
	public void do_jiqiang() {
		
		// The emitter and the sound are started only on the first held frame, not restarted every
		// frame.
		if(!tank_jiqiang.particleEmitter.emit) {
			tank_jiqiang.particleEmitter.emit = true;
			tank_jiqiang.audio.Play();
		
		}
		
		if(zidan_next<=0) {
			GameObject tank_zidan_copy = Instantiate(tank_zidan, tank_zidan.transform.position, tank_zidan.transform.rotation) as GameObject;
 			tank_zidan_copy.transform.parent = null;
 			tank_zidan_copy.active = true;
 			tank_zidan_copy.rigidbody.AddRelativeForce(Vector3.forward*4000);
	 		zidan_next = 0.15f;
		}
		
		if(!jiqiang_fire.renderer.enabled)
			jiqiang_fire.renderer.enabled = true;
		else {
			// The muzzle flash flickers: its scale shrinks by 20 units per second from 1.5, so it
			// resets about every 0.075 s while spinning.
			if(jiqiang_fire.transform.localScale.x <=0)
				jiqiang_fire.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			else
				jiqiang_fire.transform.localScale -= new Vector3(1,1,1)*Time.deltaTime*20;
			jiqiang_fire.transform.Rotate(-jiqiang_fire.transform.up*Time.deltaTime*30, Space.World);
		}
	}
	
	public void shut_jiqiang() {
			if(tank_jiqiang.particleEmitter.emit) {
			tank_jiqiang.particleEmitter.emit = false;
			tank_jiqiang.audio.Stop();
		}
			if(jiqiang_fire.renderer.enabled)
				jiqiang_fire.renderer.enabled = false;	
	}
	
	
	public IEnumerator do_daodan() {
			// Each salvo launches 40 missiles spaced 0.05 s apart, so it lasts about 2 s.
			daodan_left = 40;
			// Targets are gathered only once, at the start of the salvo.
			GameObject[] ais = GameObject.FindGameObjectsWithTag("ai_tank");
			for(int i = 0; i<daodan_left; i ++) {
				GameObject daodan_copy = Instantiate(tank_daodan, tank_daodan.transform.position, tank_daodan.transform.rotation) as GameObject;
	 			daodan_copy.transform.parent = null;
	 			daodan_con daodan = daodan_copy.GetComponent("daodan_con") as daodan_con;
	 			// Only the target assignment depends on enemies existing; with none, each missile
	 			// still launches without a target.
	 			if(ais.Length>0)
	 				daodan.target = ais[Random.Range(0, ais.Length)];
					Vector3 angles = daodan_copy.transform.localEulerAngles;
					// Fans the missiles out 18 degrees apart: i = 0 yaws -180, i = 10 flies
					// straight, and i = 39 yaws 522, which equals 162.
					angles.y += 18*(i-10);
					daodan_copy.transform.localEulerAngles = angles;
					
	 			daodan_copy.active = true;
	 			tank_daodan_smork.particleEmitter.Emit();
	 			yield return new WaitForSeconds(0.05f);
	 			
			}
	}
	
	
	public void do_doom() {
		// Does nothing when no charges remain.
		if(player_hp.doom>0) {
			GameObject[] ais = GameObject.FindGameObjectsWithTag("ai_tank");
			for(int i = 0; i<ais.Length; i ++) {
		 			GameObject doom_copy = Instantiate(tank_doom, ais[i].transform.position, tank_doom.transform.rotation) as GameObject;
		 			doom_copy.SetActiveRecursively(true);
		 			
		 			GameObject smork_copy = Instantiate(daodan_smork, ais[i].transform.position, daodan_smork.transform.rotation) as GameObject;
		 			smork_copy.SetActiveRecursively(true);
		 			ai_hp ai = ais[i].GetComponent("ai_hp") as ai_hp;
		 			// Each enemy takes 900 damage through ai_hp.tank_hp_last.
		 			ai.tank_hp_last = ai.tank_hp_last - 900;
					
			
			}
			
			// One charge is spent per use, however many enemies were hit.
			player_hp.doom--;
		}
		
	}
	
 	
}
