/*
 * Runs the game scripts through Program.start and Program.run as typed commands would, then checks
 * the open scene, which objects are active, saved PlayerPrefs and captured console output. Engine
 * and PlayerPrefs are static and shared by every test, so parallel runs are turned off. The
 * constructor clears saved values and captures Console output. Each test begins with
 * Program.start, which resets the engine's objects. Output checks rely on the ad stub and Engine
 * printing to the console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of the game through the start's own scenes and command handling; the engine's state is static.
public class GameTests
{
	StringWriter output = new StringWriter();

	public GameTests()
	{
		// xUnit builds a new instance for each test, and Engine.reset leaves PlayerPrefs alone, so
		// saved values from an earlier test are cleared here.
		PlayerPrefs.saved.Clear();
		Console.SetOut(output);
	}

	/// <summary>
	/// A missing object is printed and gives null from find, so this throws NullReferenceException
	/// and the test fails rather than reading false.
	/// </summary>
	static bool shown(string name) => Program.find(name).activeSelf;

	[Fact]
	public void loader_opens_the_level_select()
	{
		Program.start("loader");
		Assert.Equal("auto scene", Engine.scene);
	}

	[Fact]
	public void ads_start_then_show_a_banner_and_a_ready_interstitial()
	{
		// game has no layout in Program, so the ads object that start adds is what runs here.
		Program.start("game");
		Assert.Contains("ads: started", output.ToString());
		Program.run("ads show_banner");
		Assert.Contains("banner defaultBanner at TOP_CENTER", output.ToString());
		Assert.Contains("interstitial shown", output.ToString());
		Program.run("ads show_video");
		// Round(0.1 * 10) is 1, so this is a single frame.
		Program.run("wait 0.1");
		// Splitting on the phrase gives one more piece than there are matches, so this expects
		// exactly two interstitials in all.
		Assert.Equal(2, output.ToString().Split("interstitial shown").Length - 1);
	}

	[Fact]
	public void level_select_hides_unlocked_locks_and_opens_a_level()
	{
		PlayerPrefs.SetInt("levels", 2);
		Program.start("auto scene");
		Assert.Contains("banner", output.ToString());
		Assert.False(shown("lock0") || shown("lock1") || shown("lock2"));
		Assert.True(shown("lock3") && shown("lock4"));
		// Held before the click because the scene load removes loading from Engine.objects, after
		// which find would no longer see it.
		var loading = Program.find("loading");
		// Calls load6(3) on the levels object; the test expects level 3 to be saved as
		// selected_levels 2 and auto_game to be open after the frame that run adds.
		Program.run("levels load6 3");
		Assert.True(loading.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("selected_levels", -1));
		Assert.Equal("auto_game", Engine.scene);
	}

	[Fact]
	public void level_select_refuses_a_level_beyond_the_saved_one()
	{
		PlayerPrefs.SetInt("levels", 2);
		Program.start("auto scene");
		// With levels at 2, level 3 opens in the test above but level 4 is refused: the scene
		// stays and nothing is saved.
		Program.run("levels load6 4");
		Assert.Equal("auto scene", Engine.scene);
		Assert.False(shown("loading"));
		Assert.Equal(-1, PlayerPrefs.GetInt("selected_levels", -1));
	}

	/// <summary>
	/// Prefabs are kept out of Engine.objects, so only spawned copies carry the traffic tag here.
	/// </summary>
	static GameObject[] vehicles() => Engine.objects.Where(g => g.tag == "traffic").ToArray();

	[Fact]
	public void touching_the_shown_stop_clears_a_level_for_three_seconds()
	{
		Program.start("auto_game");
		Assert.True(shown("stop0") && !shown("stop1"));
		Program.run("touch player stop0");
		Assert.True(!shown("stop0") && shown("stop1"));
		Assert.Equal("level 1 Cleared", Program.find("message").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("levels", 0));
		// Counting the frame the touch command runs, the message is still up 2.6 s after the touch
		// and hidden by 3.6 s, around a three-second hide.
		Program.run("wait 2.5");
		Assert.True(shown("message"));
		Program.run("wait 1");
		Assert.False(shown("message"));
	}

	[Fact]
	public void hidden_stops_are_ignored_and_the_last_clears_the_game_from_the_selected_level()
	{
		PlayerPrefs.SetInt("selected_levels", 2);
		PlayerPrefs.SetInt("levels", 4);
		Program.start("auto_game");
		Assert.Equal("(0.0, 1.0, 40.0)", Program.find("player").transform.position.ToString());
		Assert.True(shown("stop2") && !shown("stop0"));
		// stop0 is inactive, so Engine.touch returns at once and nothing changes.
		Program.run("touch player stop0");
		Program.run("touch player stop2");
		Assert.True(shown("stop3") && !shown("stop2"));
		Assert.Equal("level 3 Cleared", Program.find("message").GetComponent<UnityEngine.UI.Text>().text);
		// levels stays 4, already above the 3 just cleared.
		Assert.Equal(4, PlayerPrefs.GetInt("levels", 0));
		// Hidden stops are skipped: i = 3 touches stop3, which shows stop4, and i = 4 then touches
		// that last stop.
		for (int i = 0; i < 5; i++) Program.run("touch player stop" + i);
		Assert.Equal("game cleared", Program.find("message").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(shown("message"));
		Assert.Null(GameObject.FindGameObjectWithTag("stop"));
		Program.run("wait 0.1");
		// Engine prints a script exception under its type name, so this catches any throw in the
		// frame after the game is cleared.
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void arrow_faces_the_shown_stop()
	{
		Program.start("auto_game");
		// From the arrow at (30, 0, 0) to stop0 at (0, 0, 20) is (-30, 0, 20), about 36.1 long, so
		// about (-0.83, 0, 0.55); stop1 at z = 40 gives (-30, 0, 40) / 50 = (-0.6, 0, 0.8).
		Assert.Equal("(-0.8, 0.0, 0.6)", Program.find("arrow").transform.forward.ToString());
		Program.run("touch player stop0");
		Assert.Equal("(-0.6, 0.0, 0.8)", Program.find("arrow").transform.forward.ToString());
	}

	[Fact]
	public void traffic_spawns_every_twenty_seconds_drives_forward_and_expires()
	{
		Program.start("auto_game");
		var first = vehicles();
		// Five vehicles exist right after start.
		Assert.Equal(5, first.Length);
		var spawns = Enumerable.Range(0, 9).Select(i => Program.find("spawn" + i).transform.position.ToString());
		Assert.All(first, v => Assert.Contains(v.transform.position.ToString(), spawns));
		var from = first[0].transform.position;
		var f = first[0].transform.forward;
		Program.run("wait 1");
		// Ten frames of 0.1 s carry the car 3 units along its forward, with y staying 0.
		Assert.Equal(new Vector3(from.x + 3 * f.x, 0, from.z + 3 * f.z).ToString(), first[0].transform.position.ToString());
		Program.run("wait 19.5");
		// By 20.5 s a second batch of five has spawned.
		Assert.Equal(10, vehicles().Length);
		Program.run("wait 80");
		// After about 100 s in all, the first copies are gone.
		Assert.DoesNotContain(first[0], Engine.objects);
	}

	[Fact]
	public void traffic_is_removed_by_a_building_and_stopped_by_the_player()
	{
		Program.start("auto_game");
		var v = vehicles();
		// Destroy with no delay removes the car within the frame this command runs.
		Program.run($"touch {v[0].name} building");
		Assert.DoesNotContain(v[0], Engine.objects);
		Program.run($"touch {v[1].name} player");
		var at = v[1].transform.position.ToString();
		Program.run("wait 1");
		// A car that touched the player does not move over the following second.
		Assert.Equal(at, v[1].transform.position.ToString());
	}

	static void run(params string[] lines) { foreach (var line in lines) Program.run(line); }
	static float spin(string car) => Program.find(car).GetComponent<rotate>().x;

	[Fact]
	public void choosing_a_car_browses_and_selects_an_unlocked_one()
	{
		// With dist at 60, car2 can be selected while car3 shows locked.
		PlayerPrefs.SetFloat("dist", 60);
		Program.start("main_menu");
		Assert.True(shown("car3") && !shown("car0") && spin("car3") == 0);
		run("menu Play");
		Assert.True(shown("car0") && !shown("car3") && shown("left") && shown("right"));
		Assert.Contains("interstitial shown", output.ToString());
		// The test expects car3, the last car, after four presses from car0.
		run("menu right_c", "menu right_c", "menu right_c", "menu right_c");
		Assert.True(shown("car3") && !shown("car2") && shown("locked"));
		run("menu left_c", "menu select_car");
		Assert.True(shown("car2") && !shown("locked") && shown("tracks"));
		Assert.Equal(2, PlayerPrefs.GetInt("car", -1));
		Assert.Contains("banner", output.ToString());
	}

	[Fact]
	public void a_locked_car_is_not_selected()
	{
		Program.start("main_menu");
		// With no dist saved, car1 is already locked, so nothing is saved and tracks stays hidden.
		run("menu Play", "menu right_c", "menu select_car");
		Assert.True(shown("locked") && !shown("tracks"));
		Assert.Equal(-1, PlayerPrefs.GetInt("car", -1));
		// Main_menu and then Play start back at car0, which can be selected.
		run("menu Main_menu", "menu Play", "menu select_car");
		Assert.True(shown("car0") && !shown("locked") && shown("tracks"));
		Assert.Equal(0, PlayerPrefs.GetInt("car", -1));
	}

	[Fact]
	public void each_track_is_saved_and_opens_game2()
	{
		// Each pass restarts through start, because the track click leaves the engine in game2.
		for (int n = 1; n <= 3; n++)
		{
			Program.start("main_menu");
			run("menu track" + n);
			Assert.Equal(n, PlayerPrefs.GetInt("track", 0));
			Assert.Equal("game2", Engine.scene);
		}
	}

	[Fact]
	public void settings_sound_home_and_exit()
	{
		Program.start("main_menu");
		var home = Program.find("car3").transform.position.ToString();
		run("menu settings_c", "menu controls");
		Assert.True(shown("slider1") && !shown("play"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("controls", 0));
		run("menu mute_c");
		Assert.True(shown("mute") && !shown("unmute") && PlayerPrefs.GetInt("sound", -1) == 0);
		run("menu unmute_c");
		Assert.True(!shown("mute") && shown("unmute") && PlayerPrefs.GetInt("sound", -1) == 1);
		run("menu Play", "menu right_c", "menu right_c", "menu right_c", "menu Main_menu");
		// Main_menu brings back car3 not spinning and at its first position, with play shown and
		// the slider hidden.
		Assert.True(shown("car3") && shown("play") && !shown("slider1") && spin("car3") == 0);
		Assert.Equal(home, Program.find("car3").transform.position.ToString());
		run("menu exit_c");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void a_browsed_car_spins_about_its_upright_axis()
	{
		Program.start("main_menu");
		run("menu Play", "menu right_c", "menu right_c", "menu right_c");
		var before = Program.find("car3").transform.forward;
		run("wait 4.5");
		var after = Program.find("car3").transform.forward;
		// Ninety degrees about y in 4.5 s is 20 degrees per second; the tolerance is one decimal
		// place, and forward keeps y at 0.
		Assert.Equal(90, (MathF.Atan2(after.x, after.z) - MathF.Atan2(before.x, before.z)) * 180 / MathF.PI, 1);
		Assert.Equal(0, after.y, 3);
	}

	[Fact]
	public void the_showroom_slides_between_markers_and_selects_a_car()
	{
		Program.start("car_menu");
		var showroom = Program.find("showroom").transform;
		run("showroom change_right");
		Assert.True(shown("left") && shown("right"));
		var x = showroom.position.x;
		run("wait 1");
		// One second after change_right, the showroom is 10 units further along x.
		Assert.Equal(x + 10, showroom.position.x, 3);
		// Touching marker2 ends the slide, so x holds still for the next step.
		run("touch showroom marker2", "wait 1");
		x = showroom.position.x;
		Assert.True(shown("left") && shown("right"));
		run("showroom change_left");
		Assert.True(!shown("left") && !shown("right"));
		// The one frame this command runs moves the showroom back 1 unit, and both arrows stay
		// hidden during the move.
		Assert.Equal(x - 1, showroom.position.x, 3);
		Assert.Equal(3, Program.find("menu").GetComponent<menu>().cur_car);
		run("touch showroom marker3", "menu select_car");
		Assert.Equal(3, PlayerPrefs.GetInt("car", 0));
		Assert.Equal("game", Engine.scene);
	}

	[Fact]
	public void the_showroom_locks_cars_beyond_the_distance()
	{
		// distance 120 locks the car at marker4 but not the one at marker3.
		PlayerPrefs.SetFloat("distance", 120);
		Program.start("car_menu");
		run("touch showroom marker4");
		Assert.True(shown("locked") && !shown("Play"));
		run("touch showroom marker3");
		Assert.True(!shown("locked") && shown("Play"));
	}

	[Fact]
	public void xuv_menu_shows_loading_and_opens_xuv()
	{
		Program.start("xuv_menu");
		var loading = Program.find("loading");
		run("xuv Play_xuv");
		Assert.True(loading.activeSelf);
		Assert.Equal("xuv", Engine.scene);
	}
}
