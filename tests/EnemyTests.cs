/*
 * Tests of enemy waves and enemy behaviour: the spawn cap and tank types, chasing and aiming,
 * shell and bullet hits, self-destruction, and the healing each kill gives the player. Enemies
 * come from the waves or from Spawn, and deaths are forced by setting their hp to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Game
{
	static int Weapon(GameObject enemy) => ((tank_ai)enemy.GetComponent("tank_ai")).weapon;
	static reborn_con Reborn => (reborn_con)Find("reborn_con").GetComponent("reborn_con");

	static void Kill(GameObject enemy)
	{
		// A zero hp is only acted on during a frame, so a short wait lets the enemy die and be
		// counted.
		Hp(enemy).tank_hp_last = 0;
		Do("wait 0.04");
	}

	[Fact]
	public void Waves_fill_to_the_cap_of_five_plain_tanks_spawned_out_of_the_camera_view()
	{
		Load("prefabs");
		var picked = new HashSet<Vector3>();
		void Run(float seconds)
		{
			// One second counts as 30 engine steps, and the spawner's chosen position is recorded
			// after every step.
			for (int i = 0; i < seconds * 30; i++, picked.Add(Reborn.best_pos)) Engine.Step();
		}
		Run(12);
		Assert.Equal(5, Enemies.Length);
		Assert.All(Enemies, e => Assert.Equal(0, Weapon(e)));
		// Twenty times, every enemy is killed and then 2.1 s are given for the wave to refill, so
		// many spawn choices are collected.
		for (int wave = 0; wave < 20; wave++, Run(2.1f))
			foreach (GameObject enemy in Enemies) Hp(enemy).tank_hp_last = 0;
		// The spawn point straight ahead of the camera is never picked.
		Assert.DoesNotContain(new Vector3(0, 0, 80), picked);
	}

	[Fact]
	public void More_kills_raise_the_cap_and_bring_stronger_tank_types()
	{
		Load("prefabs");
		Do("wait 0.04");
		// Forty kills raise the cap to 12, and every new tank has a weapon type from 1 to 3
		// instead of 0.
		reborn_con.killed = 40;
		Do("wait 12");
		Assert.Equal(12, Reborn.maximum_tank);
		Assert.NotEmpty(Enemies);
		Assert.All(Enemies, e => Assert.InRange(Weapon(e), 1, 3));
	}

	[Fact]
	public void An_enemy_chases_the_player_aims_its_turret_and_its_shells_cost_one_hp_each()
	{
		Load("prefabs");
		GameObject enemy = Spawn(0, -40, 0);
		Do("wait 4");
		Vector3 toPlayer = Player.transform.position - enemy.transform.position;
		Assert.True(toPlayer.magnitude < 32, "distance " + toPlayer.magnitude);
		Transform turret = ((tank_ai)enemy.GetComponent("tank_ai")).tank_paotai.transform;
		Assert.True(Vector3.Dot(turret.forward, toPlayer.normalized) > 0.95f);
		// Up to 600 steps, 20 seconds, run until the player's hp first drops from 6; it must drop
		// to exactly 5.
		for (int i = 0; i < 30 * 20 && player_hp.player_hp_static == 6; i++) Engine.Step();
		Assert.Equal(5, player_hp.player_hp_static);
	}

	[Fact]
	public void Enemy_machine_gun_bullets_show_sparks_on_the_player()
	{
		Load("prefabs");
		// Type 1 is the machine-gun tank, spawned 15 units behind the player.
		GameObject sparks = ((tank_ai)Spawn(1, 0, -15).GetComponent("tank_ai")).zidan_spark;
		Do("wait 0.04");
		for (int i = 0; i < 90 && !sparks.active; i++) Engine.Step();
		Assert.True(sparks.active);
	}

	[Fact]
	public void A_self_destruct_tank_blows_up_near_the_player_and_dies()
	{
		Load("prefabs");
		GameObject enemy = Spawn(3, 0, -15);
		// Up to 900 steps, 30 seconds, run until the first kill is counted.
		for (int i = 0; i < 30 * 30 && reborn_con.killed == 0; i++) Engine.Step();
		Assert.Equal(1, reborn_con.killed);
		// A destroyed object converts to false, so this checks that the enemy is gone.
		Assert.False(enemy);
		Assert.Contains(Engine.Objects, o => o.name == "tank_bigboom" && o.active);
	}

	[Fact]
	public void A_dead_enemy_goes_counts_a_kill_and_heals_the_player_by_one()
	{
		Load("prefabs");
		GameObject enemy = Spawn(0, 0, 20);
		Do("wait 0.1");
		player_hp.player_hp_static = 4;
		Kill(enemy);
		Assert.False(enemy);
		Assert.Equal(1, reborn_con.killed);
		Assert.Equal(5, player_hp.player_hp_static);
	}

	[Fact]
	public void Healing_stops_at_six_and_at_nine_with_the_armor_upgrade()
	{
		Load("prefabs");
		Do("wait 0.1");
		player_hp.player_hp_static = 8;
		Kill(Spawn(0, 0, 20));
		// A heal from 8 is held at the cap of 6.
		Assert.Equal(6, player_hp.player_hp_static);
		PlayerPrefs.SetInt("rt_armor", 1);
		Load("prefabs");
		Do("wait 0.1");
		player_hp.player_hp_static = 8;
		Kill(Spawn(0, 0, 20));
		// With armour the cap is 9: 8 heals to 9 and the second kill leaves it there.
		Kill(Spawn(0, 0, 20));
		Assert.Equal(9, player_hp.player_hp_static);
		Assert.Equal("9/9", Text("hp_text"));
	}
}
