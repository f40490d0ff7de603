// The three scenes, built in code from the game's scripts with the values an inspector would hold. Art is blank:
// a renderer with a plain material. Buttons and texts sit in front of the main camera at their screen points.
using System;
using UnityEngine;

/// <summary>
/// Builds three levels in code and registers them with Engine by name. Each build method runs
/// inside Engine.Load, which then wakes every object left active. Obj makes every object, and the
/// other helpers add colliders and bodies, audio, emitters, sprite effects or screen-placed
/// controls to it. Battle wires up the player tank, its UI and a spawn controller, then calls Enemy
/// once for each of the first four spawn points.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("start_01", StartMenu);
		// The loading level is one hidden root carrying loadlevel_new; the lambda drops the
		// component that AddComponent returns.
		Engine.Register("loading", () => Obj("loadlevel_new", null, 0, 0, 0, false).AddComponent<loadlevel_new>());
		Engine.Register("prefabs", Battle);
	}

	/// <summary>A child at a local position, or a root at a world position; shown ones get a blank renderer.</summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, bool shown = true)
	{
		GameObject o = new GameObject(name);
		// A null or destroyed parent fails Object's bool test, so the object stays a root. The
		// parent is set first because the parent setter keeps the world position, so the
		// localPosition written next is relative to that parent.
		if (parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		// Without shown the object has no Renderer, so reading its renderer gives null.
		if (shown) o.AddComponent<Renderer>();
		return o;
	}

	/// <summary>A box collider; with a body, a rigidbody too.</summary>
	static GameObject Box(GameObject o, float x, float y, float z, bool trigger, bool body = false, bool gravity = true)
	{
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		// A Rigidbody is added only with body; the enemy shells and bullets and the player's
		// missile pass gravity false.
		if (body) o.AddComponent<Rigidbody>().useGravity = gravity;
		return o;
	}

	static GameObject Sound(GameObject o, bool particles = true)
	{
		o.AddComponent<AudioSource>();
		if (particles) o.AddComponent<ParticleEmitter>();
		return o;
	}

	static GameObject Emitter(string name, GameObject parent, float x, float y, float z)
	{
		GameObject o = Obj(name, parent, x, y, z, false);
		o.AddComponent<ParticleEmitter>();
		return o;
	}

	/// <summary>An animated effect: a holder (parent_org) and its sprite sheet; type 1 removes itself, others switch off.</summary>
	static tex_ani Effect(string name, GameObject parent, float x, float y, float z, int type, bool shellHit, bool active = true)
	{
		// The holder has no renderer. The sprite child carries the renderer and tex_ani, and
		// callers take either the tex_ani or its parent_org.
		GameObject holder = Obj(name, parent, x, y, z, false);
		tex_ani ani = Obj("sprite", holder, 0, 0, 0).AddComponent<tex_ani>();
		ani.type = type;
		ani.parent_org = holder;
		ani.paodan_bomb = shellHit;
		// Switches the holder and the sprite together; false keeps the effect off until something
		// turns it on.
		holder.SetActiveRecursively(active);
		return ani;
	}

	/// <summary>A box in front of the camera where the screen point (x, y) shows, 2 units away.</summary>
	static GameObject OnScreen(string name, GameObject parent, Camera cam, float x, float y, bool button = true)
	{
		// tan 30° is half of a 60° vertical field of view, as in Camera.ScreenPointToRay, so the
		// ray through screen point (x, y) passes through this object.
		float tan = (float)Math.Tan(Math.PI / 6), depth = 2;
		// Maps a screen point in 800 by 480 to camera-local coordinates 2 units ahead. (400, 240)
		// gives (0, 0, 2); (760, 440) gives about 0.9 × 0.577 × 800/480 × 2 ≈ 1.73 across and 0.83
		// × 0.577 × 2 ≈ 0.96 up.
		GameObject o = Obj(name, cam.gameObject, (x / 400 - 1) * tan * 800 / 480 * depth, (y / 240 - 1) * tan * depth, depth, button);
		// Reparenting keeps the world position just computed, so the object stays at that screen
		// spot while SetActiveRecursively on the new parent reaches it.
		o.transform.parent = parent.transform;
		// Buttons get a 0.2 trigger box and a renderer; texts get a TextMesh and no renderer,
		// since button also sets shown.
		if (button) Box(o, 0.2f, 0.2f, 0.2f, true);
		else o.AddComponent<TextMesh>();
		return o;
	}

	static Camera MainCamera(float y, float z)
	{
		GameObject o = Obj("Main Camera", null, 0, y, z, false);
		o.tag = "MainCamera";
		return o.AddComponent<Camera>();
	}

	static void StartMenu()
	{
		Camera cam = MainCamera(1, -10);
		start_ui ui = Obj("start_ui", null, 0, 0, 0, false).AddComponent<start_ui>();
		ui.play = OnScreen("play", cam.gameObject, cam, 400, 240);
		ui.ad = OnScreen("ad", cam.gameObject, cam, 400, 120);
		ui.botton_sound = new AudioClip { name = "botton_sound" };
		// The banner sits near the top edge, at screen y 450, and belongs to an ad component on
		// its own hidden root.
		Obj("ad_banner", null, 0, 0, 0, false).AddComponent<ad>().ab = OnScreen("banner", cam.gameObject, cam, 400, 450);
	}

	static void Battle()
	{
		Camera cam = MainCamera(3, -10);
		// Centred at -0.5 with a height of 1, the ground's top face is at y 0.
		Box(Obj("ground", null, 0, -0.5f, 0), 500, 1, 500, false).tag = "ground";
		for (int i = 0; i < 4; i++)
		{
			// i = 0 and 1 place walls at x = -100 and 100; i = 2 and 3 place them at z = -100 and
			// 100.
			float along = i < 2 ? 100 * (i * 2 - 1) : 0, across = i < 2 ? 0 : 100 * (i * 2 - 5);
			// Walls on x are 2 thick along x and 200 long along z, and the others are the reverse,
			// so the four close a 200 by 200 square around the origin.
			GameObject wall = Box(Obj("wall", null, along, 2, across), i < 2 ? 2 : 200, 4, i < 2 ? 200 : 2, false);
			wall.AddComponent<bound_render>().aa = Obj("bound", wall, 0, 0, 0);
		}

		// Centred at 0.25 with a height of 0.5, the tank's base rests at y 0; its rigidbody uses
		// gravity.
		GameObject tank = Box(Obj("player", null, 0, 0.25f, 0), 2, 0.5f, 3, false, true);
		tank.tag = "Player";
		player_tank_con con = tank.AddComponent<player_tank_con>();
		con.tank_body = tank;
		con.camera_player = cam;
		// The muzzle parts below hang off paotai_body at z 1.8 to 2, so they turn with the turret.
		con.paotai = Obj("paotai", tank, 0, 0.1f, 0);
		con.paotai_body = Obj("paotai_body", con.paotai, 0, 0, 0);
		con.tank_smork = Emitter("tank_smork", tank, 0, 0.2f, -1.5f);
		con.tank_fire_smork = Emitter("tank_fire_smork", con.paotai_body, 0, 0, 1.8f);
		// The muzzle flash starts switched off, and con keeps its holder rather than the tex_ani.
		con.paodan_fire = Effect("paodan_fire", con.paotai_body, 0, 0, 1.8f, 0, true, false).parent_org;
		con.paodan = Box(Obj("paodan", con.paotai_body, 0, 0, 2), 0.2f, 0.2f, 0.2f, true, true);
		// The shell's smoke is a root object, so it does not move with the shell.
		con.paodan.AddComponent<paodan_con>().paodan_smork = Effect("paodan_smork", null, 0, 0, 0, 1, true, false).parent_org;
		con.tank_jiqiang = Sound(Obj("tank_jiqiang", con.paotai, 0.3f, 0, 1.5f, false));
		con.jiqiang_fire = Obj("jiqiang_fire", con.paotai, 0.3f, 0, 1.7f);
		con.jiqiang_fire.renderer.enabled = false;
		con.tank_zidan = Box(Obj("tank_zidan", con.paotai, 0.3f, 0, 2), 0.1f, 0.1f, 0.1f, true, true);
		zidan_con bullet = con.tank_zidan.AddComponent<zidan_con>();
		bullet.left_time = 1;
		bullet.zidan = con.tank_zidan;
		bullet.zidan_smork = Effect("zidan_smork", null, 0, 0, 0, 1, false, false).parent_org;
		bullet.zidan_spark = Obj("zidan_spark", null, 0, 0, 0);
		bullet.zidan_spark.AddComponent<doom_con>();
		// It is set inactive while building, so Load gives it no Awake or OnEnable.
		bullet.zidan_spark.active = false;
		con.daodan_smork = Effect("daodan_smork", null, 0, 0, 0, 1, false, false).parent_org;
		// The missile sits 1.2 above the turret as a 0.6 × 2 × 0.6 trigger body without gravity.
		con.tank_daodan = Box(Obj("tank_daodan", con.paotai, 0, 1.2f, 0), 0.6f, 2, 0.6f, true, true, false);
		con.tank_daodan.AddComponent<daodan_con>().daodan_smork = con.daodan_smork;
		con.tank_daodan_smork = Emitter("tank_daodan_smork", con.paotai, 0, 1.2f, 0);
		con.tank_doom = Obj("tank_doom", null, 0, 0, 0);
		con.tank_doom.AddComponent<doom_con>();
		GameObject shadow = Obj("shadow", tank, 0, -0.25f, 0);
		shadow.AddComponent<shadow_con>().shadow = shadow;
		GameObject beam = Obj("red_ray", con.paotai_body, 0, 0, 1.6f);
		// A 90° turn about x carries the beam's local up axis onto the barrel's forward (z).
		beam.transform.localEulerAngles = new Vector3(90, 0, 0);
		beam.AddComponent<red_ray>();
		cam.gameObject.AddComponent<player_camera>().target = tank;

		// Both UI holders sit at the camera's origin as its children, so the OnScreen objects
		// under them follow the camera.
		GameObject gameUi = Obj("game_ui", cam.gameObject, 0, 0, 0, false), finalUi = Obj("final_ui", cam.gameObject, 0, 0, 0, false);
		game_ui ui = Obj("ui", null, 0, 0, 0, false).AddComponent<game_ui>();
		ui.player_tank_con = con;
		ui.botton_sound = new AudioClip { name = "botton_sound" };
		ui.pause_button = OnScreen("pause", gameUi, cam, 760, 440);
		ui.continiue_button = OnScreen("continue", gameUi, cam, 760, 440);
		ui.home_button = OnScreen("home", gameUi, cam, 300, 240);
		ui.retry_button = OnScreen("retry", gameUi, cam, 500, 240);
		ui.doom_button = OnScreen("bomb", gameUi, cam, 740, 60);
		text_con hud = Obj("hud", gameUi, 0, 0, 0, false).AddComponent<text_con>();
		hud.doom = OnScreen("bombs_text", gameUi, cam, 60, 440, false);
		hud.hp = OnScreen("hp_text", gameUi, cam, 200, 440, false);
		hud.score = OnScreen("kills_text", gameUi, cam, 400, 440, false);
		ui.final_score_all = finalUi;
		final_text_con final = finalUi.AddComponent<final_text_con>();
		final.best = OnScreen("best_text", finalUi, cam, 400, 320, false);
		final.score = OnScreen("score_text", finalUi, cam, 400, 280, false);
		// The new-record object is visible at finalUi's origin, which is the camera's position,
		// and final and ui share it.
		final.new_text = ui.final_new = Obj("new_record", finalUi, 0, 0, 0);
		final.new_text.renderer.enabled = false;
		ui.final_home = OnScreen("final_home", finalUi, cam, 300, 160);
		ui.final_retry = OnScreen("final_retry", finalUi, cam, 500, 160);
		// Switches off finalUi and everything under it. Load wakes only active objects, so none of
		// these scripts get Awake or OnEnable until it is shown.
		finalUi.SetActiveRecursively(false);
		player_hp hp = Obj("player_hp", null, 0, 0, 0, false).AddComponent<player_hp>();
		hp.game_ui = gameUi;
		hp.final_ui = finalUi;

		reborn_con reborn = Obj("reborn_con", null, 0, 0, 0, false).AddComponent<reborn_con>();
		reborn.reborn_pos = new GameObject[8];
		for (int i = 0; i < 8; i++)
			reborn.reborn_pos[i] = Obj("reborn_pos", null, 80 * (float)Math.Sin(i * Math.PI / 4), 0, 80 * (float)Math.Cos(i * Math.PI / 4), false);
		reborn.tank_all = new GameObject[4];
		// The enemies take the first four points with weapons 0 to 3, so weapon 3 stands at about
		// (56.6, 0, -56.6).
		for (int w = 0; w < 4; w++) reborn.tank_all[w] = Enemy(w, reborn.reborn_pos[w].transform.position);
	}

	/// <summary>An enemy tank template: a root holding a body tagged ai_tank with its health and AI, the parts the
	/// AI works, and the pooled effects its shells and bullets show.</summary>
	static GameObject Enemy(int weapon, Vector3 at)
	{
		GameObject root = Obj("tank_" + weapon, null, at.x, at.y, at.z, false);
		GameObject body = Box(Obj("ai_tank", root, 0, 0.25f, 0), 2, 0.5f, 3, false, true);
		body.tag = "ai_tank";
		ai_hp hp = body.AddComponent<ai_hp>();
		hp.tank_hp = 100;
		tank_ai ai = body.AddComponent<tank_ai>();
		ai.weapon = weapon;
		ai.tank_speed = 5;
		ai.shecheng = 30;
		ai.ai_time = 2;
		ai.fire_time = 3;
		ai.paotai_speed = 0.1f;
		ai.tank_body = ai.tank_body_render = body;
		ai.tank_paotai = Sound(Obj("paotai", body, 0, 0.1f, 0), false);
		ai.paotai_body = Obj("paotai_body", ai.tank_paotai, 0, 0, 0);
		// Both effects start active, unlike the player's. The fire sits at the muzzle and the big
		// explosion on the body.
		tex_ani fire = Effect("tank_fire", ai.paotai_body, 0, 0, 1.8f, 0, true), boom = Effect("tank_bigboom", body, 0, 0, 0, 0, false);
		ai.tank_fire = fire.parent_org;
		ai.tank_fire_smork = Emitter("tank_fire_smork", ai.paotai_body, 0, 0, 1.8f);
		// This smoke hangs from the root, gets an AudioSource and an emitter, and is shared with
		// the shell below.
		ai.paodan_smork = Sound(Effect("paodan_smork", root, 0, 0, 0, 0, true).parent_org);
		// The enemy shell has no gravity, while the player's shell in Battle keeps it.
		ai.paodan = Box(Obj("paodan", ai.paotai_body, 0, 0, 2), 0.2f, 0.2f, 0.2f, true, true, false);
		ai_paodan_con shell = ai.paodan.AddComponent<ai_paodan_con>();
		shell.paodan_smork = ai.paodan_smork;
		shell.paodan_suikuai = Emitter("paodan_suikuai", root, 0, 0, 0);
		ai.tank_jiqiang = Sound(Obj("tank_jiqiang", ai.tank_paotai, 0.3f, 0, 1.5f, false));
		ai.jiqiang_fire = Obj("jiqiang_fire", ai.tank_paotai, 0.3f, 0, 1.7f);
		ai.jiqiang_fire.renderer.enabled = false;
		// Smoke is pooled with type 1 and sparks with type 2, and both are shared with the bullet
		// below.
		ai.zidan_smork = Pooled("zidan_smork", root, 1);
		ai.zidan_spark = Pooled("zidan_spark", root, 2);
		ai.tank_zidan = Box(Obj("tank_zidan", ai.tank_paotai, 0.3f, 0, 2), 0.1f, 0.1f, 0.1f, true, true, false);
		ai_zidan_con bullet = ai.tank_zidan.AddComponent<ai_zidan_con>();
		bullet.zidan = ai.tank_zidan;
		bullet.zidan_smork = ai.zidan_smork;
		bullet.zidan_spark = ai.zidan_spark;
		ai.tank_bigboom = Sound(boom.parent_org);
		ai.tank_bigboom_suikuai = Emitter("tank_bigboom_suikuai", body, 0, 0, 0);
		// hp receives the sprite objects, not the holders that ai keeps through parent_org.
		hp.texani_obj = boom.gameObject;
		hp.texani_obj2 = fire.gameObject;
		ai.shadow = Obj("shadow", body, 0, -0.25f, 0);
		ai.shadow.AddComponent<shadow_con>().shadow = ai.shadow;
		return root;
	}

	/// <summary>A pooled hit effect that switches itself off after its type's time.</summary>
	static GameObject Pooled(string name, GameObject parent, int type)
	{
		ai_zidan_con effect = Obj(name, parent, 0, 0, 0).AddComponent<ai_zidan_con>();
		effect.isparticles = true;
		effect.type = type;
		return effect.gameObject;
	}
}
