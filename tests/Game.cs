// What the tests share: a fresh game for each test, built by the start's own scenes and driven by its commands.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	protected Game()
	{
		Engine.Reset();
		File.Delete("PlayerPrefs.txt");
		reborn_con.killed = player_hp.player_hp_static = player_hp.doom = 0;
		loadlevel_new.level_name = null;
		Scenes.Register();
	}

	protected static void Load(string level) => Engine.Load(level);
	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Commands.Do(command);
	}

	/// <summary>The levels that load while the commands run.</summary>
	protected static List<string> Levels(params string[] commands)
	{
		var loaded = new List<string>();
		Engine.LevelLoaded += loaded.Add;
		try { Do(commands); }
		finally { Engine.LevelLoaded -= loaded.Add; }
		return loaded;
	}

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	protected static string Text(string name) => ((TextMesh)Find(name).GetComponent(typeof(TextMesh))).text;
	protected static GameObject Player => GameObject.FindWithTag("Player");
	protected static player_tank_con Tank => (player_tank_con)Player.GetComponent("player_tank_con");
	protected static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("ai_tank");
	protected static ai_hp Hp(GameObject enemy) => (ai_hp)enemy.GetComponent("ai_hp");

	/// <summary>An enemy of one weapon type made from reborn_con's template as its waves make them; returns its body.</summary>
	protected static GameObject Spawn(int weapon, float x, float z)
	{
		GameObject template = ((reborn_con)Find("reborn_con").GetComponent("reborn_con")).tank_all[weapon];
		((GameObject)Object.Instantiate(template, new Vector3(x, 0, z), template.transform.rotation)).SetActiveRecursively(true);
		return Engine.Objects.Last(o => o.name == "ai_tank");
	}

	protected static void GameOver()
	{
		Do("wait 0.1");
		player_hp.player_hp_static = 0;
		Do("wait 0.1");
	}
}
