using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does, with PlayerPrefs in a temporary file and the printed lines captured.
/// </summary>
public abstract class Game : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Game()
	{
		EngineHost.Reset();
		EngineHost.PrefsPath = prefs;
		EngineHost.Online = true;
		Console.SetOut(printed);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.Empty(EngineHost.Errors);
	}

	protected string Printed => printed.ToString();
	protected int PrintedTimes(string line) => Printed.Split('\n').Count(l => l.Trim() == line);
	protected static void Do(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
	protected static List<string> Show() => Host.Show().ToList();
	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	protected static GameMaster Master => GameMaster.Instance;
	protected static ReadDataLv4 Data => Find<ReadDataLv4>();
	protected static Ball MainBall => Master.balls[0].GetComponent<Ball>();
	protected static Transform Paddle => Find<Racket>().transform;

	/// <summary>A new game at level 1, its bricks built.</summary>
	protected static void NewGame()
	{
		Host.Start();
		Do("click Play", "wait 3");
	}

	/// <summary>A saved game continued from the menu.</summary>
	protected static void Continue(int level, string bricks, int live = 3, string score = "0")
	{
		PlayerPrefs.SetInt("continueMode", 1);
		PlayerPrefs.SetInt("saveLevel", level);
		PlayerPrefs.SetString("saveBricks", bricks);
		PlayerPrefs.SetInt("saveLive", live);
		PlayerPrefs.SetString("saveScore", score);
		Host.Start();
		Do("click Play", "wait 0.3", "click Continue", "wait 3.5");
	}

	/// <summary>Ends the level as its last counted brick does, and lets the next one be built.</summary>
	protected static void CompleteLevel()
	{
		Data.numberBrick = 0;
		Data.canGenBrick = true;
		Do("wait 3.5");
	}

	protected static Transform Brick(string name) => Data.transform.FindChild(name);

	/// <summary>Sends the ball in play up into a brick from just below it.</summary>
	protected static void HitBrick(string name)
	{
		MainBall.StartBall();
		MainBall.Bounce();
		MainBall.transform.position = Brick(name).position - new Vector3(0, 0.35f);
		MainBall.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
		Do("wait 0.1");
	}

	/// <summary>Drops the pickup of Brick.items[index] on the paddle.</summary>
	protected static AddScoreItem Drop(int index)
	{
		GameObject item = UnityEngine.Object.Instantiate(Data.bricks[3].GetComponent<Brick>().items[index], Paddle.position + new Vector3(0, 0.4f), Quaternion.identity);
		Do("wait 0.4");
		return item.GetComponent<AddScoreItem>();
	}

	protected static string[] LevelCells(int level) =>
		File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "levels", level.ToString("000") + ".txt")).Skip(3).ToArray();
}
