/*
 * Runs the in-game pause, confirm and high-score dialogs. Pause toggles isPause, saves game data,
 * freezes or restores Time.timeScale, and shows or hides the banner. Restart and MainMenu share
 * one confirm dialog: they write "Restart" or "Menu" into its Yes label, and Yes later reads that
 * label back to choose the scene. Escape closes the high-score dialog first, then the confirm
 * dialog, and otherwise toggles pause. The game also pauses itself when the app is sent to the
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausedMenu : MonoBehaviour {
	[Header("UI")]
	public GameObject backBackGround;
	public GameObject pauseDialog;
	public GameObject confirmDialog;
	public GameObject highScoreDialog;
	/// <summary>
	/// Set by the dialog methods below and read by Racket, so a touch cannot pause twice.
	/// </summary>
	[HideInInspector] public bool isPause;
	[HideInInspector] public bool menuShow;
	[HideInInspector] public bool highScoreShow;

	private void Update()
	{
		//Android
		if(Input.GetKeyDown(KeyCode.Escape) && !LoadingScreen.instance.isLoading)
		{
			if(highScoreShow)
			{
				HighScore();
			}else 
			{
				if(menuShow)
				{
					BackConfirm();
				}
				else
				{
					Pause();
				}
			}
		}

	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Skipped while a scene is loading, after game over, or when already paused, since Pause
		// would otherwise toggle the dialog closed.
		if(pauseStatus && !LoadingScreen.instance.isLoading && !GameMaster.Instance.haveGameOver && !isPause)
		{
			Pause();
		}
	}
	
	/// <summary>
	/// Paused the game. / Open - Close pause dialog
	/// </summary>
	public void Pause()
	{
		SoundManager.instance.clickedSound();
		// Saves on both opening and closing the dialog.
		GameMaster.Instance.saveData();
		isPause = !isPause;
		if(isPause){
			PluginService.INSTANCE.ShowBanner();
			// A timeScale of 0 freezes physics and scaled time until the dialog closes and sets it
			// back to 1.
			Time.timeScale = 0f;
			backBackGround.SetActive(true);
			// The pause dialog opens to 1.2 scale, not 1 like the other dialogs.
			ConvertScreen.instance.TweenScale(pauseDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1.2f,1.2f),StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(backBackGround.GetComponent<TweenAlpha>(),0f,0.558f,StaticStrings.timeFade);
		}else{
			Time.timeScale = 1f;
			ConvertScreen.instance.TweenScale(pauseDialog.GetComponent<TweenScale>(),new Vector2(1.2f,1.2f),Vector2.zero,StaticStrings.timeFade);
			ConvertScreen.instance.TweenAlpha(backBackGround.GetComponent<TweenAlpha>(),0.588f,0f,StaticStrings.timeFade);
			Invoke("DisableBlackBackGround", StaticStrings.timeFade + 0.1f);
			PluginService.INSTANCE.unShowBanner();
		}
	}
	
	void DisableBlackBackGround(){
		backBackGround.SetActive(false);
	}

	/// <summary>
	/// Restart game.
	/// </summary>
	public void Restart()
	{
		SoundManager.instance.clickedSound();
		menuShow = true;
		// This label is the only record of which action was chosen; Yes compares against the exact
		// strings "Restart" and "Menu".
		confirmDialog.transform.FindChild("Yes").FindChild("Text").GetComponent<Text>().text = "Restart";
		ConvertScreen.instance.TweenScale(confirmDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
		// The pause dialog slides out to x = -720 while the confirm dialog scales in over it.
		ConvertScreen.instance.TweenPosition(pauseDialog.GetComponent<TweenPosition>(),Vector2.zero,new Vector2(-720f,0),StaticStrings.timeFade);
	}
	
	/// <summary>
	/// Return Menu.
	/// </summary>
	public void MainMenu()
	{
		SoundManager.instance.clickedSound();
		menuShow = true;
		confirmDialog.transform.FindChild("Yes").FindChild("Text").GetComponent<Text>().text = "Menu";
		ConvertScreen.instance.TweenScale(confirmDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
		ConvertScreen.instance.TweenPosition(pauseDialog.GetComponent<TweenPosition>(),Vector2.zero,new Vector2(-720f,0),StaticStrings.timeFade);
	}
	
	/// <summary>
	/// Backs the confirm.
	/// </summary>
	public void BackConfirm()
	{
		SoundManager.instance.clickedSound();
		menuShow = false;
		ConvertScreen.instance.TweenScale(confirmDialog.GetComponent<TweenScale>(),new Vector2(1f,1f),Vector2.zero,StaticStrings.timeFade);
		// Slides the pause dialog back from x = -620 to the origin as the confirm dialog shrinks
		// away.
		ConvertScreen.instance.TweenPosition(pauseDialog.GetComponent<TweenPosition>(),new Vector2(-620f,0), Vector2.zero, StaticStrings.timeFade);
	}
	
	/// <summary>
	/// / " Yes " Acction in Confirm Dialog.
	/// </summary>
	public void Yes()
	{
		SoundManager.instance.clickedSound();
		// If the label is neither string, no scene is loaded, but the ad calls below still run.
		if(confirmDialog.transform.FindChild("Yes").FindChild("Text").GetComponent<Text>().text == "Restart")
		{
			PlayerPrefs.SetInt(StaticStrings.CONTINUE, 0);
			LoadingScreen.instance.OpenLevel("Play");
		}
		else if(confirmDialog.transform.FindChild("Yes").FindChild("Text").GetComponent<Text>().text == "Menu")
		{
			LoadingScreen.instance.OpenLevel("Menu");
		}

		if(PluginService.INSTANCE != null)
		{
			PluginService.INSTANCE.unShowBanner();
			PluginService.INSTANCE.ShowInterstitial();
		}
	}
	
	/// <summary>
	/// Restarts game over.
	/// </summary>
	public void RestartGameOver()
	{
		if(PluginService.INSTANCE != null)
		{
			PluginService.INSTANCE.unShowBanner();
		}
		// Resets CONTINUE to 0 before reloading Play, as MainMenu.NewGame does.
		PlayerPrefs.SetInt(StaticStrings.CONTINUE, 0);
		LoadingScreen.instance.OpenLevel("Play");
	}
	
	/// <summary>
	/// Return Menu game over.
	/// </summary>
	public void MenuGameOver()
	{
		LoadingScreen.instance.OpenLevel("Menu");
	}

	/// <summary>
	/// / Open - Close HighScore Dialog
	/// </summary>
	public void HighScore()
	{
		SoundManager.instance.clickedSound();
		highScoreShow = !highScoreShow;

		if(highScoreShow)
		{
			// Opening sets timeScale to 0; closing does not change it.
			Time.timeScale = 0f;
			ConvertScreen.instance.TweenScale(highScoreDialog.GetComponent<TweenScale>(),Vector2.zero,new Vector2(1f,1f),StaticStrings.timeFade);
			ConvertScreen.instance.TweenPosition(pauseDialog.GetComponent<TweenPosition>(),Vector2.zero, new Vector2(-720f,0),StaticStrings.timeFade);
		}
		else
		{
			ConvertScreen.instance.TweenScale(highScoreDialog.GetComponent<TweenScale>(),new Vector2(1f,1f),Vector2.zero,StaticStrings.timeFade);
			ConvertScreen.instance.TweenPosition(pauseDialog.GetComponent<TweenPosition>(),new Vector2(-620f,0), Vector2.zero, StaticStrings.timeFade);
		}
	}
}
