using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void MenuOpensWithTopTenMusicBannerAndReports()
	{
		// A best score stored under hs_0 should appear as the first row of the table, while rows
		// with no score show an ellipsis.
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

	[Fact]
	public void PlayStartsANewGameOrOffersToContinueTheSavedOne()
	{
		Host.Start();
		Do("click Play", "wait 3");
		Assert.Equal(1, PrintedTimes("MainActivity.showInterstitial()"));
		Assert.Contains("UI/Level: 1", Show());
		// Each level 1 cell above zero should become one child brick; LevelCells drops the first
		// three lines of the level file before counting.
		Assert.Equal(LevelCells(1).Count(c => int.Parse(c) > 0), Data.transform.childCount);

		// Continue stores level 7, bricks "1,2,", one life and score 1234, then starts again, so
		// the level, score and life shown must come from that save.
		Continue(7, "1,2,", 1, "1234");
		Assert.Equal(7, Data.currentLevel);
		Assert.Contains("UI/Score: Score: 1234", Show());
		Assert.Contains("UI/Life: Life: 1", Show());

		// Leaving through Pause, Menu and Yes and then pressing Play should offer NewGame; the
		// interstitial count is taken first so that only the one NewGame adds is measured.
		Do("click Pause", "click Menu", "wait 0.3", "click Yes", "wait 0.3", "click Play", "wait 0.3");
		int shown = PrintedTimes("MainActivity.showInterstitial()");
		Do("click NewGame", "wait 3");
		Assert.Equal(shown + 1, PrintedTimes("MainActivity.showInterstitial()"));
		// A new game should clear continueMode and show level 1 with a zero score.
		Assert.Equal(0, PlayerPrefs.GetInt("continueMode"));
		Assert.Contains("UI/Level: 1", Show());
		Assert.Contains("UI/Score: Score: 0", Show());
	}

	[Fact]
	public void HighScoreDialogOpensAndClosesByButtonOrEscape()
	{
		Host.Start();
		Do("click HighScore", "wait 0.3");
		Assert.Contains("UI/HighScoreDialog/10/Score: ...", Show());
		Do("click CloseHighScore", "wait 0.4");
		// After closing, both the dialog and its dark backdrop must be gone from the listed UI.
		Assert.DoesNotContain(Show(), l => l.StartsWith("UI/HighScoreDialog") || l.StartsWith("UI/BlackBackGround"));
		// Escape must close the dialog just as the close button does.
		Do("click HighScore", "wait 0.3", "key Escape", "wait 0.4");
		Assert.DoesNotContain(Show(), l => l.StartsWith("UI/HighScoreDialog"));
	}

	[Fact]
	public void HelpSlidesInWithItsViewportAndTurnsPages()
	{
		Host.Start();
		// Turning the page relabels the button Back, and the help camera's viewport must end up
		// covering the full width, x 0 and width 1.
		Do("click Help", "wait 0.3", "click NextBack");
		Assert.Contains("UI/HelpDialog/NextBack/Text: Back", Show());
		Rect view = GameObject.Find("HelpCamera").GetComponent<Camera>().rect;
		Assert.Equal(0f, view.x, 3);
		Assert.Equal(1f, view.width, 3);
		Assert.Contains("MainActivity.unshowads()", Printed);
		Do("click CloseHelp", "wait 0.4");
		Assert.DoesNotContain(Show(), l => l.StartsWith("UI/HelpDialog"));
		// Closing the help should set the label back to Next.
		Assert.Equal("Next", Find<MainMenu>().nextBack.text);
	}

	[Fact]
	public void QuitDialogByButtonOrEscapeQuitsOnYes()
	{
		Host.Start();
		Do("click Quit", "wait 0.3");
		Assert.Contains("UI/ExitDialog/Text: Quit the game?", Show());
		Do("click No", "wait 0.4");
		Assert.DoesNotContain(Show(), l => l.StartsWith("UI/ExitDialog"));
		Do("key Escape", "wait 0.3", "click Yes");
		Assert.Contains("Quit", Printed.Split('\n').Select(l => l.Trim()));
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheStore()
	{
		Host.Start();
		Do("click Rate", "click MoreGame");
		Assert.Contains("OpenURL market://details?id=com.example.brickbreaker", Printed);
		Assert.Contains("OpenURL market://search?q=pub:Sample+Game+Studio", Printed);
		// Two copies of Rate are placed at other heights under the same parent, and clicking one
		// must open the store page again, for two in total.
		GameObject rate = GameObject.Find("Rate");
		foreach (float y in new[] { -340f, 150f })
		{
			GameObject copy = Object.Instantiate(rate);
			copy.transform.SetParent(rate.transform.parent, false);
			copy.transform.localPosition = new Vector3(-170, y);
		}
		Do("click Rate(Clone)");
		Assert.Equal(2, PrintedTimes("OpenURL market://details?id=com.example.brickbreaker"));
	}

	[Fact]
	public void AchievementsAndLeaderboardOnlineElseAToast()
	{
		Host.Start();
		Do("click Achievements", "click Leaderboard");
		Assert.Contains("MainActivity.showAchievementUnity()", Printed);
		Assert.Contains("MainActivity.ShowLeaderBoardAll()", Printed);
		Assert.DoesNotContain("ShowToastText", Printed);
		EngineHost.Online = false;
		Do("click Achievements", "click Leaderboard");
		Assert.Equal(2, PrintedTimes("MainActivity.ShowToastText(You are offline!)"));
	}

	[Fact]
	public void SettingsTogglesChangeTheGameAndTheirSprites()
	{
		Host.Start();
		// Each toggle is clicked once from its default, which should turn music and sound volume
		// to 0, WakeUp to NeverSleep, and Shake and Vibration to 0, and should change the sprites
		// Show reports.
		Do("click Music", "click Sound", "click WakeUp", "click Shake", "click Vibration");
		Assert.Equal(0f, SoundManager.instance.volumeMusic);
		Assert.Equal(0f, SoundManager.instance.volumeSound);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(0, PlayerPrefs.GetInt("Shake", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Vibration", 1));
		Assert.Contains("UI/Music [MusicOff] (-3.00, -2.20)", Show());
		Assert.Contains("UI/WakeUp [WakeUpOn] (-0.60, -2.20)", Show());
		// Mute silences the music source itself, apart from the stored music volume.
		Do("click Mute", "wait 0.1");
		Assert.Equal(0f, SoundManager.instance.GetComponent<AudioSource>().volume);
		Assert.Contains("UI/Mute [MuteOff] (3.00, -2.20)", Show());
	}

	[Fact]
	public void SavedTogglesComeBackOnTheNextStartButMuteIsNotSaved()
	{
		Host.Start();
		Do("click Music", "click WakeUp", "click Mute");
		// Reset followed by a second Start stands in for relaunching the game.
		EngineHost.Reset();
		Host.Start();
		Assert.Equal(0f, SoundManager.instance.volumeMusic);
		Assert.Equal(1f, SoundManager.instance.volumeSound);
		Assert.Contains("UI/Music [MusicOff] (-3.00, -2.20)", Show());
		Assert.Contains("UI/WakeUp [WakeUpOn] (-0.60, -2.20)", Show());
		// Mute was clicked before the restart, but the test expects it back at MuteOn because it
		// is not stored.
		Assert.Contains("UI/Mute [MuteOn] (3.00, -2.20)", Show());
	}
}
