using System;
using System.IO;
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
}
