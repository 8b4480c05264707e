/*
 * Plays the game end to end through the Game base class. Each test starts a game, drives it with
 * scripted input strings passed to Do ("drag", "key", "click", "wait", "background") and checks
 * the result. The checks look at the scene, at the "UI/..." lines returned by Show, at the state
 * kept on Master and Data, and at values stored in PlayerPrefs. Levels are compared with their
 * cell files, pickups are forced with Drop, and timed effects are observed by waiting in game
 * time. The tests cover building a level, the paddle, scoring and pickups, level progression, game
 * over with the high-score table, pausing with its confirm dialog, and the sound settings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : Game
{
	[Fact]
	public void LevelIsBuiltFromItsFile()
	{
		NewGame();
		string[] cells = LevelCells(1);
		// A cell above zero becomes a brick under Data, but only cells above one count toward
		// BricksLeft. A level with cells 0, 1 and 2 therefore builds two bricks and shows one
		// left.
		Assert.Equal(cells.Count(c => int.Parse(c) > 0), Data.transform.childCount);
		// The brick named "1" takes its sprite from the first cell's value, so a first cell of 2
		// gives the sprite Brick2.
		Assert.Equal("Brick" + cells[0], Brick("1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("UI/BricksLeft: " + cells.Count(c => int.Parse(c) > 1), Show());
		Assert.False(Data.isstart);
	}

	[Fact]
	public void DragMovesThePaddleWithinItsLimitsAndLaunchesTheBall()
	{
		NewGame();
		// One drag both moves the paddle and releases the ball, which loses its parent and gets an
		// upward velocity.
		Do("drag 2.5");
		Assert.Equal(2.5f, Paddle.position.x, 3);
		Assert.True(MainBall.ballInPlay && MainBall.transform.parent == null);
		Assert.True(MainBall.GetComponent<Rigidbody2D>().velocity.y > 0);
		// The paddle is clamped, so a drag to 10 stops at 3.0.
		Do("drag 10");
		Assert.Equal(3.0f, Paddle.position.x, 3);
	}

	[Fact]
	public void TheBallBreaksABrickForItsScoreAndTheBrickDropsAPickup()
	{
		NewGame();
		// A chance of 101 forces the score pickup, as the drop-range test in RulesTests shows with
		// the same value.
		Master.percentGetItemsScore = 101;
		Do("key Space", "wait 3");
		// After the launch and three seconds, brick 22 is gone, 250 is added and BricksLeft falls
		// to 23.
		Assert.Null(Brick("22"));
		Assert.Contains("UI/Score: Score: 250", Show());
		Assert.Contains("UI/BricksLeft: 23", Show());
		AddScoreItem item = Find<AddScoreItem>();
		Assert.Equal("score", item.type);
		int points = item.score;
		// Dragging the paddle under the falling pickup catches it, and its own points are added to
		// the 250.
		Do("drag " + item.transform.position.x, "wait 3");
		Assert.Equal(250 + points, Master.score);
	}

	[Fact]
	public void EveryPickupTakesEffectUntilItsTimerRunsOut()
	{
		NewGame();
		// The pickup at index 5 of the fourth brick is given the type "Score" before Drop(5)
		// spawns it, and the drop then lifts the score to 2000.
		Data.bricks[3].GetComponent<Brick>().items[5].GetComponent<AddScoreItem>().type = "Score";
		Drop(5);
		long score = Master.score;
		Assert.Equal(2000, score);
		Drop(10);
		Assert.True(Master.x2 && Data.x2.color == Color.cyan);
		Drop(14);
		Assert.Equal("Diamond", Brick("1").GetComponent<SpriteRenderer>().sprite.name);
		Drop(15);
		Assert.True(Data.shoot.activeSelf);
		// Shooting fires after a delay, so 0.6 s pass before a bullet clone exists.
		Do("wait 0.6");
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Drop(16);
		Assert.True(Data.stock.activeSelf);
		Drop(17);
		Assert.Equal("BallPower", MainBall.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Brick("1").GetComponent<Brick>().isTrigger);
		Drop(18);
		Assert.Equal(3, Master.balls.Count);
		Drop(19);
		Assert.Equal(2.5f, MainBall.currentSpeed);
		Drop(20);
		Assert.Equal(10f, MainBall.currentSpeed);
		Drop(21);
		// Expanding sets the scale to 1.5, and shrinking gives 1/1.5 from the base of 1 rather
		// than from the expanded 1.5.
		Assert.Equal(1.5f, Paddle.localScale.x, 3);
		Drop(22);
		Assert.Equal(1f / 1.5f, Paddle.localScale.x, 3);
		Drop(23);
		Assert.True(Data.stick.activeSelf);
		Drop(24);
		Assert.Equal(4, Master.live);
		// Only the sign of each of the 14 timers is compared: slots 4 to 6 are idle and all the
		// others are running.
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 0, 0, 0, 1f, 1f, 1f, 1f, 1f, 1f, 1f }.Select(f => f > 0), Data.timeDurations.Select(f => f > 0));
		// The image on item 12's first child is already less than a fifth full.
		Assert.True(Data.listItems[12].transform.GetChild(0).GetComponent<Image>().fillAmount < 0.2f);

		// After 15.5 s every timer has run out and each effect is undone: paddle scale back to 1,
		// speed 5, plain ball sprite and a single ball.
		Do("wait 15.5");
		Assert.Equal(0, Data.timeDurations.Count(f => f > 0));
		Assert.False(Data.shoot.activeSelf || Data.stock.activeSelf || Data.stick.activeSelf || Data.ballPowerMode || Data.diamondMode);
		Assert.False(Master.x2);
		Assert.Equal(1f, Paddle.localScale.x);
		Assert.Equal(5f, MainBall.currentSpeed);
		Assert.Equal("Ball", MainBall.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Single(Master.balls);
	}

	[Fact]
	public void ACompletedLevelLeadsToTheNextOne()
	{
		NewGame();
		CompleteLevel();
		Assert.Contains("UI/Level: 2", Show());
		Assert.Equal(LevelCells(2).Count(c => int.Parse(c) > 0), Data.transform.childCount);
		Assert.Equal(LevelCells(2).Count(c => int.Parse(c) > 1), Data.numberBrick);

		// Destroy takes effect at the end of the frame, so the short wait empties the grid before
		// the next completion.
		for (int i = 0; i < Data.transform.childCount; i++) Object.Destroy(Data.transform.GetChild(i).gameObject);
		Do("wait 0.1");
		CompleteLevel();
		Assert.Equal(LevelCells(3).Count(c => int.Parse(c) > 0), Data.transform.childCount);
	}

	[Fact]
	public void LosingEveryBallEndsTheGameAndSavesTheHighScore()
	{
		NewGame();
		Do("key Space", "wait 2");
		// The three starting lives are lost one by one by moving the ball below the screen. Each
		// loss shows the lower count and parks the ball on the paddle again.
		for (int live = 2; live >= 0; live--)
		{
			MainBall.transform.position = new Vector3(0, -8);
			Do("wait 0.1");
			Assert.Contains("UI/Life: Life: " + live, Show());
			Assert.Equal(MainBall.transform.parent, Paddle);
		}
		// With zero lives shown, no game-over dialog exists yet; only the next loss opens it.
		Assert.DoesNotContain(Show(), l => l.StartsWith("UI/GameOverDialog"));
		MainBall.transform.position = new Vector3(0, -8);
		Do("wait 0.3");
		Assert.Contains("UI/GameOverDialog/FinalScore: 250", Show());
		Assert.Equal("250", PlayerPrefs.GetString("hs_0"));
		Do("key Escape", "wait 0.5");
		// The default of 1 makes this pass only if game over actually stored 0.
		Assert.Equal(0, PlayerPrefs.GetInt("continueMode", 1));
		Do("click MenuGameOver", "wait 0.3", "click HighScore", "wait 0.3");
		Assert.Contains("UI/HighScoreDialog/1/Score: 250", Show());
	}

	[Fact]
	public void PauseSavesTheGameAndOffersRestartOrMenuWithAConfirm()
	{
		// A seeded top score lets the high-score dialog be checked while the game is paused.
		PlayerPrefs.SetString("hs_0", "900");
		NewGame();
		Do("key Space", "wait 0.4");
		Rigidbody2D ball = MainBall.GetComponent<Rigidbody2D>();
		Vector2 course = ball.velocity;
		float height = ball.transform.position.y;
		Do("click Pause", "wait 0.3");
		// Pausing stops time and saves the level: continueMode becomes 1 and saveBricks holds 24
		// entries once the trailing empty one is dropped.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("UI/PauseDialog/Resume [Resume] (0.00, 2.52)", Show());
		Assert.Equal(1, PlayerPrefs.GetInt("continueMode"));
		Assert.Equal(24, PlayerPrefs.GetString("saveBricks").Split(',', System.StringSplitOptions.RemoveEmptyEntries).Length);
		Do("click HighScore", "wait 0.3");
		Assert.Contains("UI/HighScoreDialog/1/Score: 900", Show());
		Do("click CloseHighScore", "wait 0.3");
		// Closing the high-score dialog leaves the game paused.
		Assert.Equal(0f, Time.timeScale);
		Do("click Resume", "wait 0.4");
		Assert.Equal(1f, Time.timeScale);
		// Resuming restores the exact velocity, and the ball then climbs more than 1 unit in 0.4
		// s.
		Assert.Equal(course, ball.velocity);
		Assert.True(ball.transform.position.y > height + 1);
		// Sending the app to the background pauses it as well.
		Do("background", "wait 0.3");
		Assert.Equal(0f, Time.timeScale);
		Do("click Restart", "wait 0.3");
		// Restart and Menu each ask for confirmation and hide the pause dialog, and the Yes button
		// names the action.
		Assert.Contains("UI/ConfirmDialog/Yes/Text: Restart", Show());
		Assert.DoesNotContain(Show(), l => l.StartsWith("UI/PauseDialog/"));
		Do("click No", "wait 0.3", "click Menu", "wait 0.3");
		Assert.Contains("UI/ConfirmDialog/Yes/Text: Menu", Show());
		// Confirming Menu loads the main menu with time running again.
		Do("click Yes", "wait 0.1");
		Assert.NotNull(Find<MainMenu>());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SoundAndMusicFollowTheSettings()
	{
		Host.Start();
		// Sound and music are toggled from the menu before play, and both then play at volume 0.
		Do("click Sound", "click Music", "click Play", "wait 3", "key Space");
		AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
		Assert.Equal("themeMusicPlay", music.clip.name);
		Assert.Equal(0f, music.volume);
		// The brick sound object appears only after a brick is hit, so up to 200 frames are
		// stepped until it exists.
		for (int i = 0; i < 200 && GameObject.Find("brickSound_Audio") == null; i++) EngineHost.Frame();
		Assert.Equal(0f, GameObject.Find("brickSound_Audio").GetComponent<AudioSource>().volume);
	}
}
