using System;
using System.IO;
using System.Linq;
using admob;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the start's own scenes and command handling; the engine's state is static.
public class JobTests
{
	StringWriter output = new StringWriter();

	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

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
		Program.start("game");
		Assert.Contains("ads: started", output.ToString());
		Program.run("ads show_banner");
		Assert.Contains("banner defaultBanner at TOP_CENTER", output.ToString());
		Assert.Contains("interstitial shown", output.ToString());
		Assert.False(Admob.Instance().isInterstitialReady());
		Program.run("ads show_video");
		Admob.Instance().loadInterstitial();
		Program.run("wait 0.1");
		Assert.False(Admob.Instance().isInterstitialReady());
	}

	[Fact]
	public void level_select_hides_unlocked_locks_and_opens_a_level()
	{
		PlayerPrefs.SetInt("levels", 2);
		Program.start("auto scene");
		Assert.Contains("banner", output.ToString());
		Assert.False(shown("lock0") || shown("lock1"));
		Assert.True(shown("lock2") && shown("lock4"));
		var loading = Program.find("loading");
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
		Program.run("levels load6 4");
		Assert.Equal("auto scene", Engine.scene);
		Assert.False(shown("loading"));
		Assert.Equal(-1, PlayerPrefs.GetInt("selected_levels", -1));
	}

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
		Program.run("wait 2.5");
		Assert.True(shown("message"));
		Program.run("wait 1");
		Assert.False(shown("message"));
	}

	[Fact]
	public void hidden_stops_are_ignored_and_the_last_clears_the_game_from_the_selected_level()
	{
		PlayerPrefs.SetInt("selected_levels", 2);
		Program.start("auto_game");
		Assert.Equal("(0.0, 1.0, 40.0)", Program.find("player").transform.position.ToString());
		Program.run("touch player stop2");
		Assert.True(shown("stop0") && !shown("stop2"));
		for (int i = 0; i < 5; i++) Program.run("touch player stop" + i);
		Assert.Equal("game cleared", Program.find("message").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(shown("message"));
		Assert.Null(GameObject.FindGameObjectWithTag("stop"));
	}

	[Fact]
	public void arrow_faces_the_shown_stop()
	{
		Program.start("auto_game");
		Assert.Equal("(-0.8, 0.0, 0.6)", Program.find("arrow").transform.forward.ToString());
		Program.run("touch player stop0");
		Assert.Equal("(-0.6, 0.0, 0.8)", Program.find("arrow").transform.forward.ToString());
	}

	[Fact]
	public void traffic_spawns_every_twenty_seconds_drives_forward_and_expires()
	{
		Program.start("auto_game");
		var first = vehicles();
		Assert.Equal(5, first.Length);
		var spawns = Enumerable.Range(0, 9).Select(i => Program.find("spawn" + i).transform.position.ToString());
		Assert.All(first, v => Assert.Contains(v.transform.position.ToString(), spawns));
		var from = first[0].transform.position;
		var f = first[0].transform.forward;
		Program.run("wait 1");
		Assert.Equal(new Vector3(from.x + 3 * f.x, 0, from.z + 3 * f.z).ToString(), first[0].transform.position.ToString());
		Program.run("wait 19.5");
		Assert.Equal(10, vehicles().Length);
		Program.run("wait 80");
		Assert.DoesNotContain(first[0], Engine.objects);
	}

	[Fact]
	public void traffic_is_removed_by_a_building_and_stopped_by_the_player()
	{
		Program.start("auto_game");
		var v = vehicles();
		Program.run($"touch {v[0].name} building");
		Assert.DoesNotContain(v[0], Engine.objects);
		Program.run($"touch {v[1].name} player");
		var at = v[1].transform.position.ToString();
		Program.run("wait 1");
		Assert.Equal(at, v[1].transform.position.ToString());
	}
}
