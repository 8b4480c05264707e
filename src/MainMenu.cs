/*
 * Drives the main menu scene. On start it asks the plugin service for an update check and a
 * banner, loads ten stored high scores from PlayerPrefs, sorts them from highest to lowest into
 * the high-score dialog, and submits the stored top level and best score to two leaderboards. Each
 * dialog (continue, high score, help, quit) has a bool flag and a method that toggles it. Opening
 * enables the dim background and tweens the dialog in. Closing tweens both out and disables the
 * background after the fade through Invoke. Escape routes to whichever dialog is open, and
 * otherwise opens the quit dialog.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	
	public Animator helpAnim;
	public Text nextBack;
	[Header("UI")]
	public GameObject blackBackGround;
	public GameObject continueModeDialog;
	public GameObject exitDialog;
	public GameObject highScoreDialog;
	public GameObject helpDialog;
	private bool exit;
	private bool highScore;
	private bool help;
	private bool playMode;

	/// <summary>
	/// Holds ten scores. After Start they are sorted high to low, so index 0 is the best and maps
	/// to row "1" of the dialog.
	/// </summary>
	[HideInInspector] public long[] heighScores = new long[10];

	void Start ()
	{
		// Any exception from these plugin calls is swallowed, so loading the scores and the music
		// below still runs.
		try
		{
			if(PluginService.INSTANCE.isOnline())
			{
				PluginService.INSTANCE.checkUpdate();
			}
			PluginService.INSTANCE.ShowBanner();
		}catch(Exception e){}
		
		for(int i = 0 ; i < heighScores.Length ; i++) 
		{
			// Keys are HIGHSCORE followed by 0 to 9, and a missing key reads as "0". Scores are
			// stored as strings and parsed to long, so a non-numeric stored value makes
			// Convert.ToInt64 throw here.
			heighScores[i] = Convert.ToInt64(PlayerPrefs.GetString(StaticStrings.HIGHSCORE + i , "0"));
		}

		// Sort orders ascending and Reverse then flips it. For example {0, 50, 20} becomes {0, 20,
		// 50} and then {50, 20, 0}.
		Array.Sort(heighScores);
		Array.Reverse(heighScores);

		UpdateTextHeighScore();

		// TOPLEVEL is stored as an int, while BESTSCORE is stored as a string and parsed to long
		// like the high scores.
		PluginService.INSTANCE.AddScore_Ex(PlayerPrefs.GetInt(StaticStrings.TOPLEVEL, 0) , Googleid.leaderboard_top_level_passed);
		PluginService.INSTANCE.AddScore_Ex(Convert.ToInt64(PlayerPrefs.GetString(StaticStrings.BESTSCORE, "0")) , Googleid.leaderboard_best_score);

		SoundManager.instance.PlayClip(SoundManager.instance.themeMusic);
	}

	void Update()
	{
		//Android
		if(Input.GetKeyDown(KeyCode.Escape) && !LoadingScreen.instance.isLoading)
		{
			// Only the first flag that is set in this order is toggled. So if two dialogs were
			// flagged at once, one Escape press closes only the high-score or continue one.
			if(highScore)
			{
				// highscores
				HighScore();
			}
			else if(playMode)
			{
				// Continue mode
				Play();
			}
			else if(help)
			{
				//Help
				Help();
			}
			else
			{
				QuitGame();
			}
		}
	}

	/// <summary>
	/// Updates the text score.
	/// </summary>
	public void UpdateTextHeighScore() 
	{
		for(int i = 0 ; i < heighScores.Length ; i++) 
		{
			if(heighScores[i] > 0)
			{
				// Each row is a child named "1" to "10" with a "Score" child. For example
				// heighScores[0] = 50 writes "50" into row "1", and a score of zero or less shows
				// "..." instead.
				highScoreDialog.transform.FindChild(""+(i+1)).FindChild("Score").GetComponent<Text>().text = ""+ heighScores[i];
			}
			else
			{
				highScoreDialog.transform.FindChild(""+(i+1)).FindChild("Score").GetComponent<Text>().text = "...";
			}
		}
	}

	//go to Play2 - Game mode Continue
	public void continueMode()
	{
		SoundManager.instance.clickedSound();
		// Loads Play with CONTINUE set to 1, while NewGame loads it with 0. Play here and in
		// PausedMenu branch on this same key.
		PlayerPrefs.SetInt(StaticStrings.CONTINUE, 1);
		PluginService.INSTANCE.unShowBanner();
		PluginService.INSTANCE.ShowInterstitial();
		LoadingScreen.instance.OpenLevel("Play");
	}

	/// <summary>
	/// ///////   go to Play2 - Game mode New Play
	/// /// </summary>
	public void NewGame()
	{
		SoundManager.instance.clickedSound();
		PlayerPrefs.SetInt(StaticStrings.CONTINUE, 0);
		PluginService.INSTANCE.unShowBanner();
		PluginService.INSTANCE.ShowInterstitial();
		LoadingScreen.instance.OpenLevel("Play");
	}

	/// <summary>
	/// ///////   go to Play2
	/// </summary>
	public void Play()
	{
		SoundManager.instance.clickedSound();
		// With CONTINUE at 0 there is no choice to offer, so the scene loads at once. Otherwise
		// the button only opens or closes the continue dialog, whose buttons do the loading.
		if(PlayerPrefs.GetInt(StaticStrings.CONTINUE,0) == 0)
		{
			PluginService.INSTANCE.unShowBanner();
			PluginService.INSTANCE.ShowInterstitial();
			LoadingScreen.instance.OpenLevel("Play");
		}
		else 
		{
			playMode = !playMode;
			
			if(playMode)
			{
				blackBackGround.SetActive(true);
				// Scales the dialog from zero to full size over timeFade while fading the
				// background in from alpha 0.
				ConvertScreen.instance.TweenScale(continueModeDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
				ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0f,0.558f,StaticStrings.timeFade);
			}
			else
			{
				ConvertScreen.instance.TweenScale(continueModeDialog.GetComponent<TweenScale>(),new Vector2(1f,1f),Vector2.zero,StaticStrings.timeFade);
				ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0.588f,0f,StaticStrings.timeFade);
				// The background stays active until the fade has run plus 0.1 s, so the fade-out
				// is visible before it is hidden.
				Invoke("DisableBlackBackGround", StaticStrings.timeFade + 0.1f);
			}
		}
	}
	
	/// <summary>
	/// Called by name through Invoke from several methods, so renaming it breaks those calls
	/// silently.
	/// </summary>
	void DisableBlackBackGround()
	{
		blackBackGround.SetActive(false);
	}
	
	/// <summary>
	/// Rate this game.
	/// </summary>
	public void Rate()
	{
		SoundManager.instance.clickedSound();
		// Opens the store page through the market URI scheme.
		Application.OpenURL("market://details?id=com.example.brickbreaker");
	}
	
	/// <summary>
	/// More games.
	/// </summary>
	public void MoreGame()
	{
		SoundManager.instance.clickedSound();
		Application.OpenURL("market://search?q=pub:Sample+Game+Studio"); 
	}
	
	/// <summary>
	/// Shows the achievement.
	/// </summary>
	public void ShowAchievement()
	{
		SoundManager.instance.clickedSound();
		// The plugin service checks connectivity itself and shows an offline toast instead.
		PluginService.INSTANCE.showAchievement();
	}
	
	/// <summary>
	/// Shows the leaderboard.
	/// </summary>
	public void ShowLeaderboard()
	{
		SoundManager.instance.clickedSound();
		PluginService.INSTANCE.showLeaderBoard();
	}
	
	/// <summary>
	/// / Open - Close HighScore Dialog
	/// </summary>
	public void HighScore(){
		SoundManager.instance.clickedSound();
		// Same open and close pattern as the continue dialog, applied to the high-score rows
		// filled in Start.
		highScore = !highScore;
		
		if(highScore){
			blackBackGround.SetActive(true);
			ConvertScreen.instance.TweenScale(highScoreDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0f,0.558f,StaticStrings.timeFade);
		}else{
			ConvertScreen.instance.TweenScale(highScoreDialog.GetComponent<TweenScale>(),new Vector2(1f,1f),Vector2.zero,StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0.588f,0f,StaticStrings.timeFade);
			Invoke("DisableBlackBackGround", StaticStrings.timeFade + 0.1f);
		}
	}

	/// <summary>
	/// / Open - Close Help Dialog
	/// </summary>
	public void Help()
	{
		SoundManager.instance.clickedSound();
		help = !help;
		
		if(help)
		{
			blackBackGround.SetActive(true);
			// The banner is hidden while help is open and shown again on close.
			PluginService.INSTANCE.unShowBanner();
			// Slides the help panel in from x = -780 to the origin.
			ConvertScreen.instance.TweenPosition(helpDialog.GetComponent<TweenPosition>(),new Vector2(-780f ,0f),Vector2.zero,StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0f,0.558f,StaticStrings.timeFade);
		}
		else
		{
			// Resets help to its first page and the label to "Next", so the next opening starts
			// from the beginning.
			backHelp();
			ConvertScreen.instance.TweenPosition(helpDialog.GetComponent<TweenPosition>(),Vector2.zero,new Vector2(-780f,0f),StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0.588f,0f,StaticStrings.timeFade);
			Invoke("DisableBlackBackGround", StaticStrings.timeFade + 0.1f);
			PluginService.INSTANCE.ShowBanner();
		}
	}

	/// <summary>
	/// Nexts the back help.
	/// </summary>
	public void NextBackHelp()
	{
		SoundManager.instance.clickedSound();
		// The button label doubles as the page state, so this relies on the text being exactly
		// "Next".
		if(nextBack.text == "Next")
		{
			nextHelp();
		}
		else
		{
			backHelp();
		}
	}

	private void nextHelp()
	{
		// Unity's implicit bool on objects skips the animation when no Animator is assigned.
		if(helpAnim)
		{
			helpAnim.Play("HelpPage");
		}

		if(nextBack)
		{
			nextBack.text = "Back";
		}
	}

	private void backHelp()
	{
		if(helpAnim)
		{
			helpAnim.Play("HelpPageBack");
		}
		
		if(nextBack)
		{
			nextBack.text = "Next";
		}
	}
	
	/// <summary>
	/// / Open - Close Quit Dialog
	/// </summary>
	public void QuitGame()
	{
		SoundManager.instance.clickedSound();
		// Same toggle pattern, for the dialog whose confirm button calls Yes.
		exit = !exit;
		
		if(exit){
			blackBackGround.SetActive(true);
			ConvertScreen.instance.TweenScale(exitDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0f,0.558f,StaticStrings.timeFade);
		}else{
			ConvertScreen.instance.TweenScale(exitDialog.GetComponent<TweenScale>(),new Vector2(1f,1f),Vector2.zero,StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(blackBackGround.GetComponent<TweenAlpha>(),0.588f,0f,StaticStrings.timeFade);
			Invoke("DisableBlackBackGround", StaticStrings.timeFade + 0.1f);
		}
	}
	
	/// <summary>
	/// Yes Quit Game.
	/// </summary>
	public void Yes()
	{
		SoundManager.instance.clickedSound();
		// Application.Quit ends the player; in the editor it has no effect.
		Application.Quit();
	}
	
	
}
