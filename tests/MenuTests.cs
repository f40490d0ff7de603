/*
 * Tests of the start menu: Play loads the battle through the loading level, and only the ad button
 * and the banner print an open line with a store address.
 */
using System;
using System.IO;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void Play_goes_through_loading_to_the_battle()
	{
		Load("start_01");
		Assert.Equal(new[] { "loading", "prefabs" }, Levels("tap 400 240"));
	}

	[Fact]
	public void Ad_button_and_banner_open_the_store_page_and_nothing_else_does()
	{
		Load("start_01");
		var printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		// The last click, on the Play spot, must print nothing.
		try { Do("tap 400 120", "click 400 450", "click 400 240"); }
		finally { Console.SetOut(console); }
		Assert.Equal(new[] { "open https://play.google.com/store/apps/details?id=com.example.aircraftcombat",
			"open https://play.google.com/store/apps/details?id=com.example.game" }, printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}
}
