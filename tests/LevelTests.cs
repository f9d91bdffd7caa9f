/*
 * Each test plays the example the way a user would, sending text commands through Program.Execute
 * and checking what they print, the `show` listing of active objects, object positions and
 * PlayerPrefs values. Run captures the printout, Lines splits it, and Shown, Shows and Hides look
 * up one object's line in that listing by name. A test either calls Program.Start and plays
 * through from the menu, or uses StartAt to jump straight to a later level with the preferences
 * that earlier levels would have set. Timings come from `wait` commands, so the asserted positions
 * and states depend on how much time has passed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each thing the game does, played through the example's own levels and commands.
/// </summary>
public class LevelTests
{
	// Runs commands in the example and returns what they printed.
	static string Run(params string[] commands)
	{
		// Console.Out is swapped for a StringWriter so that everything the commands print is
		// collected into one string.
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (var command in commands) Program.Execute(command);
		}
		finally
		{
			// The finally block puts the previous writer back even when a command throws, so later
			// tests and the test runner still write to the real console.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static string[] Lines(string output)
	{
		// Splitting on '\n' and trimming '\r' handles either line ending, so "a\r\nb\r\n" gives
		// ["a", "b"], and the trailing empty piece is dropped.
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
	}

	// A new run, moved on to the level with the preferences that earlier levels would leave.
	static void StartAt(int level, params (string key, int value)[] prefs)
	{
		Program.Start();
		// The preferences are written before LoadLevel, so they are already in place when the
		// loaded level runs.
		foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value);
		Application.LoadLevel(level);
		// The short wait lets the newly loaded level run before the test looks at it.
		Run("wait 0.05");
	}

	// The object's line in `show`, or null when it is not active.
	static string Shown(string name)
	{
		// The name is matched together with a following space, so asking for "bag" finds "bag
		// -6,0,0" and not the "bag_icon" line.
		return Lines(Run("show")).FirstOrDefault(l => l.StartsWith(name + " "));
	}

	static void Shows(params string[] names)
	{
		var shown = Lines(Run("show"));
		// Each name needs its own line in a single `show` listing, so all of them are checked
		// against the same moment.
		foreach (var name in names) Assert.Contains(shown, l => l.StartsWith(name + " "));
	}

	static void Hides(params string[] names)
	{
		var shown = Lines(Run("show"));
		foreach (var name in names) Assert.DoesNotContain(shown, l => l.StartsWith(name + " "));
	}

	static float X(string name)
	{
		return GameObject.Find(name).transform.position.x;
	}

	[Fact]
	public void MenuMovesAlongItsPathsAndPlayLoadsMakeBeans()
	{
		Program.Start();
		// After 1.5 s the logo is still on its way, at y 5.97, and by 12 s in total it has settled
		// at y 3.
		Run("wait 1.5");
		Assert.Equal("logo 0,5.97,0", Shown("logo"));
		Run("wait 10.5");
		Assert.Equal("logo 0,3,0", Shown("logo"));
		Assert.Equal("btn_play 0,-3,0", Shown("btn_play"));
		var output = Run("click btn_play", "show");
		Assert.Contains("sound click", output);
		Assert.Contains("level 1 MakeBeans", output);
	}

	[Fact]
	public void FinishRatesRepliesAndGoesHome()
	{
		StartAt(7);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowUnity"));
		// The rate button prints an `open` command with the store page address.
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.sweetfactory.free", Run("click btn_rate"));
		Assert.Contains("level 1 MakeBeans", Run("click btn_reply", "show"));
		// The reply click has moved on to level 1, so the Finish level is loaded again before its
		// home button can be tested.
		Application.LoadLevel(7);
		Run("wait 0.05");
		Assert.Contains("level 0 Menu", Run("click btn_home", "show"));
		Run("wait 1.5");
		Assert.Equal("logo 0,5.97,0", Shown("logo"));
	}

	[Fact]
	public void DragDropReturnsTheBagOffTheZoneAndLeavesItOnTheZone()
	{
		Program.Start();
		Run("click btn_play");
		// A click alone prints nothing, because the drag events shown next only come from the
		// `drag` command.
		Assert.Equal("", Run("click bag"));
		Assert.Equal(new[] { "On Begin Drag", "Pointer enterd the dropzone", "Pointer left the dropzone", "On Drag End - Failed" },
			Lines(Run("drag bag arrow_point")));
		Assert.Equal("bag_icon -6,0,0", Shown("bag_icon"));
		Assert.Equal("bag -6,0,0", Shown("bag"));
		Assert.Equal(new[] { "On Begin Drag", "Pointer enterd the dropzone", "On Drag End - Succeeded", "Pointer dropped something into the dropzone" },
			Lines(Run("drag bag dropzone")));
		// After a successful drop the bag stays where it was dropped and becomes a child of the
		// dropzone.
		Assert.Equal("bag -0.2,0,-2", Shown("bag"));
		Assert.Equal("dropzone", GameObject.Find("bag").transform.parent.name);
	}

	[Fact]
	public void MakeBeansFillsTheBowlThenShowsNext()
	{
		Program.Start();
		Run("click btn_play", "drag bag dropzone");
		Hides("arrow_point", "bag_container");
		Assert.EndsWith("animator on", Shown("beans"));
		Run("wait 1");
		Shows("particle_beans");
		Hides("fill_beans");
		Run("wait 1");
		Shows("fill_beans");
		Run("wait 3");
		Hides("particle_beans");
		// The waits add up to 12.9 s, which is still too early, so the click reports that there is
		// no active makeBeansNext object.
		Assert.Contains("no active object makeBeansNext", Run("wait 7.9", "click makeBeansNext"));
		Assert.EndsWith("animator on", Shown("beans"));
		Run("wait 0.1");
		Assert.EndsWith("animator off", Shown("beans"));
		Assert.Contains("level 2 RoastBeans", Run("click makeBeansNext", "show"));
	}

	[Fact]
	public void RoastOpensTheOvenTakesThePotAndClosesIt()
	{
		StartAt(2);
		Hides("beans_pot_continer", "roastBeansNext");
		Run("click remove_ovenCover");
		Assert.Equal("remove_ovenCover 0,4,0 animator on remove", Shown("remove_ovenCover"));
		Hides("open_cover_arrow");
		Shows("beans_spot_arrow");
		Run("drag pot dropzone");
		Assert.EndsWith("animator on", Shown("pot_beans"));
		Shows("close_arrow");
		Hides("beans_spot_arrow", "beans_pot_continer");
		Run("click remove_ovenCover");
		Assert.EndsWith("remove cover", Shown("remove_ovenCover"));
		Hides("close_arrow");
		Shows("particle_system");
		Assert.Contains("level 3 GrindBeans", Run("click roastBeansNext", "show"));
	}

	[Fact]
	public void GrindTakesThePotShakesAndMeltsTheChocolate()
	{
		StartAt(3);
		Hides("nextArrow", "beans_particle_system");
		Assert.EndsWith("animator off", Shown("dropzone"));
		Assert.EndsWith("animator off", Shown("beans_shake_anim"));
		Run("drag pot dropzone");
		Hides("beans_pot_continer_grinder");
		Assert.EndsWith("animator on", Shown("pot_beans3"));
		Shows("beans_particle_system");
		Run("wait 1");
		Assert.EndsWith("animator on", Shown("beans_shake_anim"));
		Run("wait 3");
		Hides("beans_particle_system");
		Assert.EndsWith("animator off", Shown("pot_beans3"));
		Shows("arrow_on_btn");
		Assert.EndsWith("animator on", Shown("dropzone"));
		Run("wait 3");
		Assert.EndsWith("animator off", Shown("dropzone"));
		Run("click startShake");
		Hides("off_button");
		Shows("on_button");
		Hides("arrow_on_btn");
		Run("wait 0.5");
		// While the grinder runs, its body is shaken off x 0; a few seconds after it stops, it is
		// back within 0.01 of 0.
		Assert.NotEqual(0, X("grinder_body"));
		Run("wait 1.5");
		Hides("beans_shake_anim");
		Shows("chocho_shake");
		Run("wait 1");
		Shows("nextArrow");
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAd"));
		Run("wait 3");
		Assert.InRange(X("grinder_body"), -0.01f, 0.01f);
		Assert.Contains("level 4 Filling", Run("click nextArrow", "show"));
	}

	[Fact]
	public void FillingRunsTheChosenMouldThroughTheStreamThreeTimes()
	{
		StartAt(4);
		Run("wait 3");
		Assert.Equal("chocklate_bg 0,2,0", Shown("chocklate_bg"));
		Run("click chocklatecube");
		Assert.Equal(1, PlayerPrefs.GetInt("chocklateshape"));
		Shows("arrow_on_belt");
		Run("wait 3");
		Assert.Equal("chocklate_bg 0,12,0", Shown("chocklate_bg"));
		Run("click startmachine");
		Shows("sprite_on");
		Hides("sprite_off", "arrow_on_belt");
		Shows("arrow_on_filling_machine");
		Assert.Equal(1, PlayerPrefs.GetInt("filling_start"));
		Assert.EndsWith("animator on", Shown("wheels"));
		Hides("empty_chocklate_obj0");
		// Mould 0 is hidden and mould 1 starts to the right of x -10, then moves left along the
		// belt until it is past x -8.
		Assert.True(X("empty_chocklate_obj1") > -10);
		Run("click starting_filling", "wait 4");
		Assert.True(GameObject.Find("filled_chocklate_obj1").transform.localScale.y > 0.3f);
		Run("wait 7");
		Assert.True(X("empty_chocklate_obj1") < -8);
		Assert.EndsWith("scale 1,0.1,1", Shown("filled_chocklate_obj1"));
		Run("wait 18");
		Hides("next_scene");
		Run("wait 4");
		Shows("next_scene", "particle_effect");
		Run("click stopmachine");
		Shows("sprite_off");
		var halted = X("empty_chocklate_obj1");
		Run("wait 1");
		// After stopmachine the belt is halted, so the mould has the same x a second later.
		Assert.Equal(halted, X("empty_chocklate_obj1"));
		Assert.Contains("level 5 Topping", Run("click next_scene", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("filling_start"));
	}

	[Fact]
	public void ToppingShowsThePickedToppingOfTheStoredShape()
	{
		// Shape 0 together with the picked topping number selects which heart_toping_imgs object
		// is shown.
		StartAt(5, ("chocklateshape", 0));
		Shows("SelectionChocklateImgs0");
		Hides("next_scene");
		Run("click topping_2");
		Assert.Equal(1, PlayerPrefs.GetInt("num"));
		Shows("heart_toping_imgs1", "next_scene");
		Run("click topping_3");
		Assert.Equal(2, PlayerPrefs.GetInt("num"));
		Shows("heart_toping_imgs2");
		Hides("heart_toping_imgs1");
		Assert.Contains("level 6 Packing", Run("click next_scene", "show"));
	}

	[Fact]
	public void PackingPacksTheChocolateUnderThePressedLever()
	{
		// Shape 1 with num 2 selects cube_toping_imgs2, which starts at x -10.
		StartAt(6, ("chocklateshape", 1), ("num", 2), ("moveobj", 1));
		Assert.Equal("cube_toping_imgs2 -10,0,0", Shown("cube_toping_imgs2"));
		Assert.Equal("animationPlay 0,4,0 animator on", Shown("animationPlay"));
		Run("click btn_on");
		Shows("btnn_on");
		Hides("btnn_off", "btn_on_arrow");
		Shows("btn_fiiling_arrow");
		Assert.EndsWith("animator on", Shown("wheels"));
		Run("wait 7", "click animationPlay");
		Shows("packedChocklate");
		Run("wait 1");
		Assert.True(X("packedChocklate") > 0);
		Run("wait 2");
		Hides("packedChocklate");
		Assert.True(X("cube_toping_imgs2") < -9);
		Run("wait 36");
		Hides("next_scene");
		Run("wait 4");
		Shows("next_scene", "particle_effect");
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAd"));
		Assert.Contains("level 7 Finish", Run("click next_scene", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("packing_start"));
	}
}
