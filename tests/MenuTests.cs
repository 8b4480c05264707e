using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void M1_MenuOpensWithTopTenMusicBannerAndReports()
	{
		PlayerPrefs.SetString("hs_0", "700");
		Host.Start();
		Do("wait 1.1", "click HighScore", "wait 0.3");
		Assert.Contains("MainActivity.showads()", Printed);
		Assert.Contains("MainActivity.AddScoreFromUnity_ex(0, Your leaderboard best score id)", Printed);
		Assert.Contains("MainActivity.AddScoreFromUnity_ex(0, Your leaderboard top level passed id)", Printed);
		Assert.Contains("MainActivity.AddOncreat(Menu)", Printed);
		AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.clip.name == "themeMusic");
		Assert.Contains("UI/HighScoreDialog/1/Score: 700", Show());
		Assert.Contains("UI/HighScoreDialog/2/Score: ...", Show());
	}
}
