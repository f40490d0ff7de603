/*
 * Tests of the player tank: driving by keys and the touch joystick, the camera's follow and orbit,
 * shells, the machine gun, missiles, weapon cycling and bombs, along with the speed, attack and
 * stored-bomb settings read from PlayerPrefs when a level loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Game
{
	/// <summary>
	/// Only objects that still exist are returned, so a destroyed clone drops out.
	/// </summary>
	static GameObject[] Live(string name) => Engine.Objects.Where(o => o.name == name).ToArray();

	[Fact]
	public void Keys_and_the_left_touch_joystick_drive_relative_to_the_camera_with_exhaust_smoke()
	{
		Load("prefabs");
		Do("wait 1");
		Vector3 start = Player.transform.position;
		Do("press d", "wait 2");
		// The distance driven in two seconds without upgrades is kept as the baseline that the
		// speed upgrade must beat by 30 percent.
		float plain = Player.transform.position.x - start.x;
		Assert.True(plain > 5);
		Assert.True(Tank.tank_smork.particleEmitter.emit);
		Do("release d", "wait 2");
		Assert.False(Tank.tank_smork.particleEmitter.emit);
		start = Player.transform.position;
		// A drag upward on the left half of the screen works as a joystick and drives the tank
		// along +z.
		Do("drag 200 240 200 400 1", "wait 1");
		Assert.True(Player.transform.position.z - start.z > 3);
		// The speed upgrade drives faster.
		PlayerPrefs.SetInt("rt_speed", 1);
		Load("prefabs");
		Do("wait 1");
		start = Player.transform.position;
		Do("press d", "wait 2");
		Assert.True(Player.transform.position.x - start.x > plain * 1.3f);
	}

	[Fact]
	public void Camera_follows_at_distance_ten_eases_to_height_three_and_orbits_on_keys_and_right_drags()
	{
		Load("prefabs");
		Do("wait 2");
		Transform cam = Camera.main.transform;
		Assert.InRange(cam.position.y, 2.9f, 3.1f);
		Assert.InRange(Vector3.Distance(cam.position, Player.transform.position), 9.9f, 10.1f);
		// The camera's angle around the player in degrees, measured from +z towards +x.
		float Heading() => (float)(Math.Atan2(cam.position.x - Player.transform.position.x, cam.position.z - Player.transform.position.z) * 180 / Math.PI);
		// The change is wrapped into -180 to 180: from 170 to -170 gives (-340 % 360 + 540) % 360
		// - 180 = 20, a turn of 20 degrees rather than -340.
		float Turned(float before) => ((Heading() - before) % 360 + 540) % 360 - 180;
		float start = Heading();
		Do("press l", "wait 1", "release l");
		Assert.InRange(Turned(start), 70, 90);
		start = Heading();
		Do("drag 500 240 700 240 1");
		Assert.True(Math.Abs(Turned(start)) > 30);
	}

	[Fact]
	public void Shells_fire_with_recoil_leave_smoke_on_the_ground_and_hurt_and_knock_up_an_enemy()
	{
		Load("prefabs");
		Do("wait 0.5", "press space", "wait 0.04");
		// Recoil pushes the turret body back past -0.1 on its local z a frame after firing.
		Assert.True(Tank.paotai_body.transform.localPosition.z < -0.1f);
		Do("release space", "wait 0.5");
		Assert.Single(Live("paodan_smork(Clone)"));
		GameObject enemy = Spawn(0, 0, 15);
		Do("wait 0.3", "press space");
		float top = 0;
		// The enemy's highest point over 15 steps shows whether the hit knocked it up.
		for (int i = 0; i < 15; i++)
		{
			Engine.Step();
			top = Math.Max(top, enemy.transform.position.y);
		}
		// The cast comes after the subtraction, so a 30 to 54 float costs 30 to 54 hp.
		Assert.InRange(100 - Hp(enemy).tank_hp_last, 30, 54);
		Assert.True(top > 0.3f);
	}

	[Fact]
	public void Taps_within_the_reload_time_are_dropped()
	{
		Load("prefabs");
		// Three taps in a row leave a single shell; a tap 0.1 s later fires another.
		Do("wait 0.5", "tap 600 240", "tap 600 240", "tap 600 240");
		GameObject first = Assert.Single(Live("paodan(Clone)"));
		Do("wait 0.1", "tap 600 240");
		Assert.Contains(Live("paodan(Clone)"), shell => shell != first);
	}

	[Fact]
	public void The_attack_upgrade_doubles_shell_damage()
	{
		PlayerPrefs.SetInt("rt_attack", 1);
		Load("prefabs");
		GameObject enemy = Spawn(0, 0, 15);
		Do("wait 0.5", "press space", "wait 0.3");
		// Twice the plain range of 30 to 54.
		Assert.InRange(100 - Hp(enemy).tank_hp_last, 60, 108);
	}

	[Fact]
	public void The_machine_gun_fires_while_space_is_held_for_nine_hp_a_hit_with_sparks_and_smoke()
	{
		Load("prefabs");
		GameObject enemy = Spawn(0, 0, 12), behind = Spawn(0, 0, 18);
		// One press of escape moves from the cannon, weapon 0, to the machine gun, weapon 1.
		Do("press escape", "release escape", "wait 0.5", "press space", "wait 0.5");
		Assert.True(Tank.tank_jiqiang.particleEmitter.emit);
		Assert.True(Tank.jiqiang_fire.renderer.enabled);
		int lost = 100 - Hp(enemy).tank_hp_last;
		// At least two hits, each costing exactly 9.
		Assert.True(lost >= 18 && lost % 9 == 0, "lost " + lost);
		// A bullet stops at the first tank it hits.
		Assert.Equal(100, Hp(behind).tank_hp_last);
		Assert.Contains(Live("zidan_spark(Clone)"), o => o.active);
		Assert.Contains(Live("zidan_smork(Clone)"), o => o.active);
		Do("release space", "wait 0.1");
		Assert.False(Tank.tank_jiqiang.particleEmitter.emit);
		Assert.False(Tank.jiqiang_fire.renderer.enabled);
	}

	[Fact]
	public void Missiles_home_in_on_the_enemy_tanks()
	{
		Load("prefabs");
		Spawn(0, 0, -60);
		Spawn(0, 10, -70);
		Do("wait 0.5");
		int targets = Enemies.Length;
		// Two presses of escape pick weapon 2, the missiles.
		Do("press escape", "release escape", "wait 0.04", "press escape", "release escape", "wait 0.04", "press space", "release space", "wait 6");
		// Waves may add enemies during the six seconds, so the kills need only reach the first
		// count.
		Assert.True(reborn_con.killed >= targets, reborn_con.killed + " of " + targets);
	}

	[Fact]
	public void Left_control_or_escape_cycle_the_weapons()
	{
		Load("prefabs");
		// Select is lazy; ToArray runs the key presses in order and takes the weapon after each
		// one.
		var seen = new[] { "left ctrl", "escape", "left ctrl" }.Select(key =>
		{
			Do("press " + key, "release " + key, "wait 0.04");
			return Tank.weapon;
		});
		Assert.Equal(new[] { 1, 2, 0 }, seen.ToArray());
	}

	[Fact]
	public void Q_bombs_every_enemy_and_spends_a_charge()
	{
		Load("prefabs");
		Spawn(0, 10, 20);
		Do("wait 0.5");
		int enemies = Enemies.Length;
		Do("press q", "release q", "wait 0.1");
		Assert.Equal(enemies, reborn_con.killed);
		// With nothing stored the round starts with one charge, and Q spends it.
		Assert.Equal(0, player_hp.doom);
	}

	[Fact]
	public void The_bomb_button_spends_stored_charges_and_with_none_left_does_nothing()
	{
		PlayerPrefs.SetInt("doom", 1);
		Load("prefabs");
		GameObject first = Spawn(0, 10, 20);
		// With one charge stored the round starts with two; the bomb button spends one and
		// destroys the enemy.
		Do("wait 0.1", "tap 740 60");
		Assert.False(first);
		Assert.Equal(1, player_hp.doom);
		Do("press q", "release q", "wait 0.1");
		GameObject last = Spawn(0, 10, 20);
		Do("press q", "release q", "wait 0.1");
		// The second Q finds no charge left, so this enemy survives.
		Assert.True(last);
		Assert.Equal(0, player_hp.doom);
	}
}
