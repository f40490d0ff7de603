/*
 * Tests of the HUD, the pause menu and the final screen: what they show, which buttons lead home
 * or retry, how pause stops time, and what the game over saves to PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Game
{
	/// <summary>A round that ends with this score against the stored best.</summary>
	static void EndWith(int score, int best)
	{
		// The best score is stored before the level loads, and the kill count stands in as the
		// score.
		PlayerPrefs.SetInt("best", best);
		Load("prefabs");
		Do("wait 0.1");
		reborn_con.killed = score;
		GameOver();
	}

	[Fact]
	public void Game_over_hides_the_game_ui_shows_the_final_screen_and_saves_unused_bombs()
	{
		PlayerPrefs.SetInt("doom", 2);
		Load("prefabs");
		Do("wait 0.1", "press q", "release q");
		GameOver();
		Assert.False(Find("game_ui").active);
		Assert.False(Find("pause").active);
		Assert.True(Find("final_ui").active);
		Assert.True(Find("final_retry").active);
		// Of the two charges left after Q, one is saved, one fewer than remain, matching the extra
		// charge each round starts with.
		Assert.Equal(1, PlayerPrefs.GetInt("doom"));
	}

	[Fact]
	public void The_hud_shows_bombs_hp_and_kills()
	{
		PlayerPrefs.SetInt("doom", 2);
		Load("prefabs");
		GameObject enemy = Spawn(0, 0, 20);
		Do("wait 0.1");
		// Two stored bombs show as 3, the HUD's count including the round's extra charge.
		Assert.Equal(new[] { "3", "6/6", "0" }, new[] { Text("bombs_text"), Text("hp_text"), Text("kills_text") });
		player_hp.player_hp_static = 4;
		Hp(enemy).tank_hp_last = 0;
		Do("wait 0.1");
		// The kill heals the player from 4 to 5.
		Assert.Equal(new[] { "3", "5/6", "1" }, new[] { Text("bombs_text"), Text("hp_text"), Text("kills_text") });
	}

	[Fact]
	public void The_final_screen_shows_the_old_best_the_score_and_saves_a_new_record()
	{
		EndWith(5, 3);
		Assert.Equal(new[] { "3", "5" }, new[] { Text("best_text"), Text("score_text") });
		Assert.True(Find("new_record").renderer.enabled);
		Assert.Equal(5, PlayerPrefs.GetInt("best"));
	}

	[Fact]
	public void A_lower_score_keeps_the_best()
	{
		EndWith(5, 10);
		Assert.False(Find("new_record").renderer.enabled);
		Assert.Equal(10, PlayerPrefs.GetInt("best"));
	}

	[Fact]
	public void Pause_menu_and_final_screen_buttons_go_home_or_retry()
	{
		Load("prefabs");
		// The pause spot, then the home spot at 300 by 240; leaving the paused game must also set
		// the time scale back to 1.
		Assert.Equal(new[] { "loading", "start_01" }, Levels("tap 760 440", "tap 300 240"));
		Assert.Equal(1, Time.timeScale);
		Load("prefabs");
		// The retry spot at 500 by 240 reloads the battle.
		Assert.Equal(new[] { "loading", "prefabs" }, Levels("tap 760 440", "tap 500 240"));
		GameOver();
		// On the final screen home and retry sit lower, at y 160.
		Assert.Equal(new[] { "loading", "start_01" }, Levels("tap 300 160"));
		Load("prefabs");
		GameOver();
		Assert.Equal(new[] { "loading", "prefabs" }, Levels("tap 500 160"));
	}

	[Fact]
	public void Pause_freezes_time_and_continue_resumes_it()
	{
		Load("prefabs");
		Do("wait 0.1", "tap 760 440");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("continue").active && Find("home").active && Find("retry").active);
		Vector3 at = Player.transform.position;
		Do("press w", "wait 1");
		// With the time scale at 0, holding w for a second does not move the tank.
		Assert.Equal(at, Player.transform.position);
		// A second tap on the pause spot continues, and the tank drives again.
		Do("tap 760 440", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find("pause").active);
		Assert.True(Player.transform.position.z - at.z > 2);
	}

	[Fact]
	public void A_pressed_button_stays_tinted_until_the_touch_ends()
	{
		Load("prefabs");
		Input.touches = new[] { new Touch { position = new Vector2(740, 60), phase = TouchPhase.Began } };
		Engine.Step();
		// A touch that begins on the bomb button tints its red to 0.2, and a touch ending
		// elsewhere sets it back to 0.
		Assert.Equal(0.2f, Find("bomb").renderer.material.color.r);
		Input.touches = new[] { new Touch { position = new Vector2(100, 100), phase = TouchPhase.Ended } };
		Engine.Step();
		Assert.Equal(0, Find("bomb").renderer.material.color.r);
	}
}
