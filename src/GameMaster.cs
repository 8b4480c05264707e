using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The Play scene's game state: balls, lives, score and its multipliers, the drop chances of the bricks,
/// the saved game and the high scores.
/// </summary>
public class GameMaster : MonoBehaviour {

	public static GameMaster Instance;

	public List<GameObject> balls = new List<GameObject>();
	[HideInInspector] public Vector3 ballLocalScale;
	public int live = 3;
	public long score;
	public Text liveText;
	public Text scoreText;
	public AddScoreTextEffect scoreEffect;
	public float timeScoreEffect = 0.5f;

	[HideInInspector] public bool x2;
	[HideInInspector] public bool x4;
	[HideInInspector] public bool x6;
	[HideInInspector] public bool x8;

	[Header("Items, out of 100")]
	public int percentGetItemsScore = 10;
	public int percentGetItems = 15;
	public int percentGetItemsPlus = 25;
	public int percentGetItemsAddLife = 27;

	[Header("UI")]
	public GameObject gameOverDialog;
	public Text gameOverScore;
	public GameObject highScoreDialog;

	public Racket racket;
	public ReadDataLv4 data;
	[HideInInspector] public bool haveGameOver;
	private Vector3 ballLocalPosition;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ballLocalScale = balls[0].transform.localScale;
		ballLocalPosition = balls[0].transform.localPosition;
		UpdateTexts();

		for(int i = 0 ; i < 10 ; i++)
		{
			string heighScore = PlayerPrefs.GetString(StaticStrings.HIGHSCORE + i, "0");
			highScoreDialog.transform.FindChild(""+(i+1)).FindChild("Score").GetComponent<Text>().text = (heighScore != "0") ? heighScore : "...";
		}

		SoundManager.instance.PlayClip(SoundManager.instance.themeMusicPlay);
	}

	void Update()
	{
		// The mouse, on a desktop, does what TouchControl does for a touch while the game runs.
		if(Input.touchCount == 0 && !haveGameOver && Time.timeScale > 0f)
		{
			racket.Moving();
		}
	}

	private void UpdateTexts()
	{
		scoreText.text = "Score: " + score;
		liveText.text = "Life: " + live;
	}

	/// <summary>
	/// Adds the score times the highest multiplier and shows the amount added at the position.
	/// </summary>
	public void AddScore(int amount, Vector3 position)
	{
		int multiplier = x8 ? 8 : x6 ? 6 : x4 ? 4 : x2 ? 2 : 1;
		score += amount * multiplier;
		UpdateTexts();

		AddScoreTextEffect effect = Instantiate(scoreEffect, position, Quaternion.identity);
		effect.score.text = "" + amount * multiplier;
		Destroy(effect.gameObject, timeScoreEffect);
	}

	/// <summary>
	/// Puts the last ball back at rest on the racket.
	/// </summary>
	public void restoreBallPos()
	{
		balls[0].transform.SetParent(racket.transform);
		balls[0].transform.localPosition = ballLocalPosition;
	}

	/// <summary>
	/// Game over: saves the high scores, clears the saved game and shows the final score.
	/// </summary>
	public void saveScore()
	{
		haveGameOver = true;

		long[] heighScores = new long[11];
		for(int i = 0 ; i < 10 ; i++)
		{
			heighScores[i] = Convert.ToInt64(PlayerPrefs.GetString(StaticStrings.HIGHSCORE + i, "0"));
		}
		heighScores[10] = score;
		Array.Sort(heighScores);
		Array.Reverse(heighScores);
		for(int i = 0 ; i < 10 ; i++)
		{
			PlayerPrefs.SetString(StaticStrings.HIGHSCORE + i, "" + heighScores[i]);
		}

		if(score > Convert.ToInt64(PlayerPrefs.GetString(StaticStrings.BESTSCORE, "0")))
		{
			PlayerPrefs.SetString(StaticStrings.BESTSCORE, "" + score);
		}
		if(data.currentLevel > PlayerPrefs.GetInt(StaticStrings.TOPLEVEL, 0))
		{
			PlayerPrefs.SetInt(StaticStrings.TOPLEVEL, data.currentLevel);
		}
		PlayerPrefs.SetInt(StaticStrings.CONTINUE, 0);

		gameOverScore.text = "" + score;
		gameOverDialog.SetActive(true);
		ConvertScreen.instance.TweenScale(gameOverDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
	}

	/// <summary>
	/// Saves the game to continue: the level, score, lives and the bricks still standing; nothing once the game is over.
	/// </summary>
	public void saveData()
	{
		if(haveGameOver)
		{
			return;
		}

		string bricks = "";
		foreach(Brick brick in data.GetComponentsInChildren<Brick>())
		{
			// A brick that is fading out is already broken.
			if(brick.GetComponent<SpriteRenderer>().color.a == 1f)
			{
				bricks += brick.name + ",";
			}
		}

		PlayerPrefs.SetInt("saveLevel", data.currentLevel);
		PlayerPrefs.SetString("saveScore", "" + score);
		PlayerPrefs.SetInt("saveLive", live);
		PlayerPrefs.SetString("saveBricks", bricks);
		PlayerPrefs.SetInt(StaticStrings.CONTINUE, 1);
	}

	/// <summary>
	/// Restores the saved game and builds its level with the saved bricks only.
	/// </summary>
	public void loadData()
	{
		data.currentLevel = PlayerPrefs.GetInt("saveLevel", 1);
		score = Convert.ToInt64(PlayerPrefs.GetString("saveScore", "0"));
		live = PlayerPrefs.GetInt("saveLive", live);
		UpdateTexts();

		foreach(string id in PlayerPrefs.GetString("saveBricks", "").Split(','))
		{
			if(id != "")
			{
				data.ids.Add(int.Parse(id));
			}
		}
		data.genBrick(data.currentLevel);
	}
}
