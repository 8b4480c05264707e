/*
 * Checks the game's rules one at a time, mostly by setting state on Master and Data directly and
 * then stepping time with Do. Each test starts from NewGame, Continue or the menu host and covers
 * a single rule. The rules are score multipliers, the ten-entry high-score table, restoring saved
 * bricks, pickup drop chances, multi-hit bricks, losing extra balls, milestone levels, ball speed,
 * paddle limits, grid order and sound playback.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : Game
{
	[Fact]
	public void AddScoreAppliesTheHighestMultiplierAndALowerPickupNeverReplacesAHigherOne()
	{
		NewGame();
		// The first 100 counts once, and after the Drop(11) pickup the second 100 counts as 400,
		// for a total of 500.
		Master.AddScore(100, Vector3.zero);
		Drop(11);
		Master.AddScore(100, Vector3.zero);
		Assert.Equal(500, Master.score);
		Assert.Equal("400", Object.FindObjectsOfType<AddScoreTextEffect>().Last().score.text);
		// Once a higher multiplier is active, a lower pickup is ignored, so x2 stays off here and
		// x6 stays off after Drop(13).
		Drop(10);
		Assert.False(Master.x2);
		Drop(13);
		Drop(12);
		Assert.False(Master.x6);
		// Negative points are multiplied too: -100 comes out as -800, which shows that 8x is the
		// active multiplier.
		Master.AddScore(-100, Vector3.zero);
		Assert.Equal(-800, Master.score - 500);
		Assert.True(Data.timeDurations[4] > 0 && Data.timeDurations[5] == 0 && Data.timeDurations[6] > 0);
	}

	[Fact]
	public void TheTopTenKeepsTheTenBestInOrderAndRaisesBestAndTopLevelOnlyWhenBeaten()
	{
		// Seeds a full table from 1000 down to 100 in steps of 100, with best score 1000 and top
		// level 3.
		for (int i = 0; i < 10; i++) PlayerPrefs.SetString("hs_" + i, "" + (1000 - 100 * i));
		PlayerPrefs.SetString("bestScore", "1000");
		PlayerPrefs.SetInt("topLevel", 3);
		NewGame();
		Master.score = 550;
		Data.currentLevel = 2;
		// 550 goes in at index 5, moves 500 through 200 down one place and pushes 100 off the end.
		// The best score and the top level stay because neither is beaten.
		Master.saveScore();
		Assert.Equal(new[] { 1000, 900, 800, 700, 600, 550, 500, 400, 300, 200 }.Select(s => "" + s), Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetString("hs_" + i)));
		Assert.Equal("1000", PlayerPrefs.GetString("bestScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("topLevel"));
		Master.score = 5000;
		Data.currentLevel = 4;
		// 5000 at level 4 goes to the top, moves 550 to index 6 and raises both bestScore and
		// topLevel.
		Master.saveScore();
		Assert.Equal("5000", PlayerPrefs.GetString("hs_0"));
		Assert.Equal("550", PlayerPrefs.GetString("hs_6"));
		Assert.Equal("5000", PlayerPrefs.GetString("bestScore"));
		Assert.Equal(4, PlayerPrefs.GetInt("topLevel"));
	}

	[Fact]
	public void ContinueRestoresExactlyTheSavedBricksAndTheNextLevelWhole()
	{
		// The saved list ends with a comma, and only bricks 3 and 5 are rebuilt, named by their
		// numbers, with Data.ids left empty.
		Continue(1, "3,5,");
		Assert.Equal(new[] { "3", "5" }, Enumerable.Range(0, Data.transform.childCount).Select(i => Data.transform.GetChild(i).name));
		Assert.Equal(2, Data.numberBrick);
		Assert.Empty(Data.ids);
		// Completing the restored level builds level 2 in full from its file.
		CompleteLevel();
		Assert.Equal(LevelCells(2).Count(c => int.Parse(c) > 0), Data.transform.childCount);
	}

	[Fact]
	public void BricksDropFromTheRangeTheirChanceFallsIn()
	{
		NewGame();
		int[][] chances = { new[] { 101, 101, 101, 101 }, new[] { 0, 101, 101, 101 }, new[] { 0, 0, 101, 101 }, new[] { 0, 0, 0, 101 }, new[] { 0, 0, 0, 0 } };
		string[][] kinds = { new[] { "score" }, new[] { "2x", "4x", "6x", "8x" },
			new[] { "diamond", "shoot", "stock", "ballpower", "ballsplite", "reducesspeed", "increasesspeed", "expands", "shrinks", "sticks" }, new[] { "extralife" }, new string[0] };
		for (int i = 0; i < chances.Length; i++)
		{
			// Each row of chances sets the four thresholds in order. Zeroing the earlier ones
			// moves the drop to the next group: {0, 0, 101, 101} yields one of the ten kinds in
			// the third list, and all zeros drop nothing.
			Master.percentGetItemsScore = chances[i][0];
			Master.percentGetItems = chances[i][1];
			Master.percentGetItemsPlus = chances[i][2];
			Master.percentGetItemsAddLife = chances[i][3];
			// A fresh brick (17 to 21) is hit each round, and the pickups are destroyed and a
			// second waited so the next count starts from none.
			HitBrick("" + (17 + i));
			AddScoreItem[] dropped = Object.FindObjectsOfType<AddScoreItem>();
			Assert.Equal(kinds[i].Length > 0 ? 1 : 0, dropped.Length);
			Assert.All(dropped, d => Assert.Contains(d.type, kinds[i]));
			foreach (AddScoreItem d in dropped) Object.Destroy(d.gameObject);
			Do("wait 1");
		}
	}

	[Fact]
	public void StockBricksTakeSixteenHitsOrEightWithBallPowerAndTwoHitBricksTwo()
	{
		// Continues level 20 with bricks 1, 2, 41 and 48, and all four count.
		Continue(20, "1,2,41,48,");
		Assert.Equal(4, Data.numberBrick);
		// A two-hit brick cracks on its first hit and already leaves the count.
		HitBrick("1");
		Assert.Equal("TwoHitBrickCracked", Brick("1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(3, Data.numberBrick);
		HitBrick("1");
		Do("wait 1");
		Assert.Null(Brick("1"));
		Assert.Equal(2, Data.numberBrick);

		// Fifteen hits leave the brick at its broken sprite and the sixteenth destroys it; a
		// further hit before removal scores nothing.
		for (int hit = 1; hit <= 15; hit++) HitBrick("41");
		Assert.Equal("StockBrickBroken", Brick("41").GetComponent<SpriteRenderer>().sprite.name);
		HitBrick("41");
		long score = Master.score;
		HitBrick("41");
		Assert.Equal(score, Master.score);
		Do("wait 1");
		Assert.Null(Brick("41"));

		// With ball power active, this brick survives seven hits and breaks on the eighth.
		Drop(17);
		for (int hit = 1; hit <= 7; hit++) HitBrick("48");
		Assert.NotNull(Brick("48"));
		HitBrick("48");
		Do("wait 1");
		Assert.Null(Brick("48"));
	}

	[Fact]
	public void ALostBallWithOthersInPlayScoresInsteadOfCostingALife()
	{
		NewGame();
		Do("key Space");
		// After the split there are three balls. Losing one clone while others remain adds 2000
		// instead of costing a life, leaving two balls and three lives.
		Drop(18);
		GameObject clone = Master.balls[2];
		clone.transform.position = new Vector3(0, -8);
		long score = Master.score;
		Do("wait 0.1");
		Assert.Equal(score + 2000, Master.score);
		Assert.Equal(2, Master.balls.Count);
		Assert.Equal(3, Master.live);
		// Unity's bool conversion is false for a destroyed object, so this checks that the clone
		// was destroyed.
		Assert.False(clone);
	}

	[Fact]
	public void CompletingLevelsFiveTenFifteenAndTwentyGrantsAMultiplierAndALife()
	{
		NewGame();
		foreach (int level in new[] { 3, 5, 10, 15, 20 })
		{
			// Each milestone is reached by setting the level just below it, and only multiples of
			// 5 grant a life, so level 3 does not.
			Data.currentLevel = level - 1;
			int live = Master.live;
			CompleteLevel();
			Assert.Equal(level % 5 == 0 ? live + 1 : live, Master.live);
			Assert.Contains("UI/Level: " + level, Show());
		}
		// Levels 5 to 20 turn on the four multipliers and turn the 8x indicator cyan. The level 20
		// achievement is printed, and the level 5 one is stored as 1 under its key.
		Assert.True(Master.x2 && Master.x4 && Master.x6 && Master.x8);
		Assert.Equal(Color.cyan, Data.x8.color);
		Assert.Contains("MainActivity.UnlockAchievementUnity(Your achievement passed level 20 id)", Printed);
		Assert.Equal(1, PlayerPrefs.GetInt("Your achievement passed level 5 id"));
		// After 16 s, the x2 and x8 flags are still set.
		Do("wait 16");
		Assert.True(Master.x2 && Master.x8);
	}

	[Fact]
	public void ASpeedPickupSetsTheBallsSpeedWhicheverSpeedItHas()
	{
		NewGame();
		Do("key Space");
		Rigidbody2D ball = MainBall.GetComponent<Rigidbody2D>();
		// Speed pickups set an absolute speed: slow after fast gives 2.5 rather than a fraction of
		// 10, and fast then gives 10.
		Drop(20);
		Drop(19);
		Assert.Equal(2.5f, ball.velocity.magnitude, 3);
		Drop(20);
		Assert.Equal(10f, ball.velocity.magnitude, 3);
		// Zeroing timer slots 9 and 10 ends both speed effects and brings the speed back to 5.
		Data.timeDurations[9] = Data.timeDurations[10] = 0;
		Do("wait 0.1");
		Assert.Equal(5f, ball.velocity.magnitude, 3);
	}

	[Fact]
	public void ThePaddleStopsAtItsLimitsWhateverItsSize()
	{
		NewGame();
		// The limit is 3.0 either way at scale 1, 2.7 at scale 1.5 and 3.2 at 1/1.5, so a wider
		// paddle stops earlier.
		Do("drag -10");
		Assert.Equal(-3.0f, Paddle.position.x, 3);
		Drop(21);
		Do("drag 10");
		Assert.Equal(2.7f, Paddle.position.x, 3);
		Drop(22);
		Do("drag 10");
		Assert.Equal(3.2f, Paddle.position.x, 3);
	}

	[Fact]
	public void TheGridIsReadTopRowFirstLeftToRight()
	{
		NewGame();
		// 80 cells in rows of 8: x steps by 0.85 from -2.975 to 2.975, and rows go down by 0.4
		// from 4.8 to 1.2.
		Vector2[] cells = Data.listPos.ToArray();
		Assert.Equal(80, cells.Length);
		Assert.Equal(new Vector2(-2.975f, 4.8f), cells[0]);
		Assert.Equal(new Vector2(-2.125f, 4.8f), cells[1]);
		Assert.Equal(new Vector2(-2.975f, 4.4f), cells[8]);
		Assert.Equal(new Vector2(2.975f, 1.2f), cells[79]);

		// The two cells are at almost the same height but out of order. Since listPos starts at x
		// 0, the 4.800001 cell is read as part of the 4.8 row and the row is sorted by x.
		GameObject grid = new GameObject("Grid");
		foreach (Vector3 cell in new[] { new Vector3(0.85f, 4.800001f), new Vector3(0, 4.8f) })
		{
			Transform child = new GameObject("Cell").transform;
			child.SetParent(grid.transform, false);
			child.localPosition = cell;
		}
		ReadDataLv4 rounded = grid.AddComponent<ReadDataLv4>();
		grid.SetActive(false);
		Assert.Equal(0f, rounded.listPos[0].x);
	}

	[Fact]
	public void SoundManagerKeepsOneCopyAcrossScenesAndNeverOverlapsOrFloodsASound()
	{
		Host.Start();
		SoundManager sound = SoundManager.instance;
		Do("click Play", "wait 0.5");
		// Entering the game scene keeps the same instance and creates no second copy.
		Assert.Same(sound, SoundManager.instance);
		Assert.Single(Object.FindObjectsOfType<SoundManager>());
		// A sound that is already playing is not started again, and its object is gone after 0.4
		// s.
		sound.PlaySound(sound.itemSound, 1f);
		sound.PlaySound(sound.itemSound, 1f);
		Assert.Equal(1, Children(sound, "itemSound_Audio"));
		Do("wait 0.4");
		Assert.Equal(0, Children(sound, "itemSound_Audio"));
		// PlaySoundDestroy also skips an immediate repeat, but 0.1 s later a second copy plays
		// alongside the first.
		sound.PlaySoundDestroy(sound.brickSound, 1f);
		sound.PlaySoundDestroy(sound.brickSound, 1f);
		Assert.Equal(1, Children(sound, "brickSound_Audio"));
		Do("wait 0.1");
		sound.PlaySoundDestroy(sound.brickSound, 1f);
		Assert.Equal(2, Children(sound, "brickSound_Audio"));
	}

	/// <summary>
	/// Counts the direct children of the sound manager that carry the given name.
	/// </summary>
	static int Children(SoundManager sound, string name) =>
		Enumerable.Range(0, sound.transform.childCount).Count(i => sound.transform.GetChild(i).name == name);
}
