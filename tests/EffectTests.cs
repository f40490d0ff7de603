/*
 * Tests of the visual effects in the prefabs level: the shell's fire flash and smoke, the bomb
 * blast, the wall outline, the tank shadow and the aiming beam. Each test drives the game with
 * timed commands and then reads the effect objects' renderers, transforms and presence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : Game
{
	[Fact]
	public void Explosion_sprites_step_through_the_sheet_then_switch_off_or_go()
	{
		Load("prefabs");
		Do("wait 0.1", "press space", "release space", "wait 1.1");
		// The flash is the sprite animator under the player tank's paodan_fire object, picked out
		// of every object that has a tex_ani.
		tex_ani flash = Engine.Objects.Select(o => o.GetComponent("tex_ani") as tex_ani).First(a => a && a.parent_org == Tank.paodan_fire);
		Assert.Equal(new Vector2(0.25f, 0.75f), flash.renderer.material.mainTextureOffset);
		// A scale of 0.25 by 0.125 means each frame is one cell of a sheet four cells wide and
		// eight high.
		Assert.Equal(new Vector2(0.25f, 0.125f), flash.renderer.material.mainTextureScale);
		Assert.Contains(Engine.Objects, o => o.name == "paodan_smork(Clone)");
		Do("wait 6");
		// After six more seconds the flash object is only switched off, while its smoke clone is
		// destroyed.
		Assert.False(Tank.paodan_fire.active);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "paodan_smork(Clone)");
	}

	[Fact]
	public void Timed_effects_remove_themselves_after_one_second()
	{
		Load("prefabs");
		Spawn(0, 0, 20);
		Do("wait 0.1", "press q", "release q", "wait 0.1");
		Assert.Contains(Engine.Objects, o => o.name == "tank_doom(Clone)");
		Do("wait 1");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "tank_doom(Clone)");
	}

	[Fact]
	public void Bumping_a_wall_flashes_its_outline_fading_over_a_second()
	{
		Load("prefabs");
		Do("wait 0.1");
		// At z 97 the tank starts just short of the far wall, so driving forward bumps the bound
		// whose z is above 90.
		Player.transform.position = new Vector3(0, 0.25f, 97);
		Do("press w", "wait 0.3");
		Renderer outline = Engine.Objects.First(o => o.name == "bound" && o.transform.position.z > 90).renderer;
		Assert.True(outline.enabled);
		// After 0.3 s the alpha has started to fall but has not yet reached zero.
		Assert.InRange(outline.material.color.a, 0.5f, 0.99f);
		Do("release w", "wait 1");
		Assert.False(outline.enabled);
	}

	[Fact]
	public void The_shadow_stays_level_on_the_ground_and_snaps_back_under_its_tank()
	{
		Load("prefabs");
		Do("wait 0.1");
		Transform shadow = Find("shadow").transform;
		Player.transform.position = new Vector3(0, 2, 0);
		Player.transform.eulerAngles = new Vector3(30, 0, 0);
		shadow.localPosition = new Vector3(3, 0, 0);
		int frames = 0;
		// Up to 61 frames run until the shadow is back under the tank; a count from 1 to 60 shows
		// it moved back but took at least one frame.
		for (; frames <= 60 && shadow.localPosition.x > 0.001f; frames++) Engine.Step();
		Assert.InRange(frames, 1, 60);
		Do("wait 0.04");
		Assert.Equal(0, shadow.position.y, 3);
		Assert.Equal(0, shadow.forward.y, 3);
	}

	[Fact]
	public void The_aiming_beam_stretches_to_the_first_thing_it_hits()
	{
		Load("prefabs");
		GameObject enemy = Spawn(0, 0, 20);
		Do("wait 0.5");
		Transform beam = Find("red_ray").transform;
		// The beam's y scale is its length and should reach the enemy's near face, 1.5 units in
		// front of its centre, within 0.3.
		Assert.Equal(enemy.transform.position.z - 1.5f - beam.position.z, beam.localScale.y, 0.3f);
	}
}
