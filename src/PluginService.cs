using UnityEngine;
using System;

public class PluginService : MonoBehaviour {
	
	public string[] leaderBoardId;
	public string ScreenName;
	public static PluginService INSTANCE;

	private AndroidJavaClass jc;

	//Admod
	private string idAdmobBanner = "Your admob  IDBanner";
	private string idAdmobInterstitial = "Your admob  IDInterstitial";

	//unity
	private string gameId = "Your unity game id";
	private string appID = "Your package name";
	
	public bool canAds = true;
	
	void Awake(){
		if(INSTANCE == null)
		{
			INSTANCE = this;
		}
		else
		{
			DestroyObject(gameObject);
		}
		
		DontDestroyOnLoad(gameObject.transform.gameObject);
	}
	
	void Start () {
		leaderBoardId = new string[]{Googleid.leaderboard_best_score , Googleid.leaderboard_top_level_passed};

		try
		{

			jc = new AndroidJavaClass("classic.arcade.games.MainActivity");
		}catch(Exception e){}
	}

	/// <summary>
	/// Shows the banner Admob.
	/// </summary>
	public void ShowBanner()
	{
		if(canAds)
		{
			try
			{
				jc.CallStatic("showads");
			}catch(Exception e){}
		}
		
	}
	
	/// <summary>
	/// UnShows the banner Admob.
	/// </summary>
	public void unShowBanner()
	{
		try
		{
			jc.CallStatic("unshowads");
		}catch(Exception e){}
	}
	
	/// <summary>
	/// Shows the interstitial Admob.
	/// </summary>
	public void ShowInterstitial()
	{
		if(canAds)
		{
			try
			{
				jc.CallStatic("showInterstitial");
			}catch(Exception e){}
		}
	}
	
	/// <summary>
	/// Shows the leaderboard.
	/// </summary>
	public void showLeaderBoard()
	{
		if(isOnline())
		{
			if(leaderBoardId.Length > 1)
			{
				try
				{
					jc.CallStatic("ShowLeaderBoardAll");
				}catch(Exception e){}
			}
			
			if(leaderBoardId.Length == 1)
			{
				try
				{
					jc.CallStatic("ShowLeaderBoard",leaderBoardId[0]);
				}catch(Exception e){}
			}
		}else{
			ShowToast("You are offline!");
		}
	}
	
	/// <summary>
	/// Adds the score to the leaderboard.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void AddScore(int score , string id)
	{
		try
		{
			jc.CallStatic("AddScoreFromUnity",score ,id);
		}catch(Exception e){}
	}

	public void AddScore_Ex(long score , string id)
	{
		try
		{
			jc.CallStatic("AddScoreFromUnity_ex",score ,id);
		}catch(Exception e){}
	}
	
	/// <summary>
	/// Shows the achievement.
	/// </summary>
	public void showAchievement()
	{
		if(isOnline())
		{
			try
			{
				jc.CallStatic("showAchievementUnity");
			}catch(Exception e){}
		}else{
			ShowToast("You are offline!");
		}
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void UnlockAchievement(string id)
	{
		try
		{
			jc.CallStatic("UnlockAchievementUnity",id);
		}catch(Exception e){}
	}
	
	/// <summary>
	/// Reports the screen when it is loaded.
	/// </summary>
	/// <param name='ScreenName'>
	/// Screen name.
	/// </param>
	public void GA_AddOncreat(string ScreenName)
	{
		try
		{
			jc.CallStatic("AddOncreat",ScreenName);
		}catch(Exception e){}
	}

	/// <summary>
	/// Reports an event.
	/// </summary>
	/// <param name='EventName'>
	/// Event name.
	/// </param>
	public void GA_GetEvent(string EventName)
	{
		try
		{	//catagory  event  lebel
			jc.CallStatic("Getvent" ,EventName, EventName, EventName);
		}catch(Exception e){}
	}
	
	/// <summary>
	/// Determines whether this instance is online.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is online; otherwise, <c>false</c>.
	/// </returns>
	public bool isOnline()
	{
		bool returnboolean = true;
		try
		{
			returnboolean = jc.CallStatic<bool>("isOnlineUnity"); // Androidjava return boolean
		}catch(Exception e){}
		return returnboolean;
	}
	
	/// <summary>
	/// Shows the toast to show short message
	/// </summary>
	public void ShowToast(string mes)
	{
		try
		{
			jc.CallStatic("ShowToastText" ,mes);
		}catch(Exception e){}
	}

	/// <summary>
	/// Checkpdate this instance.
	/// </summary>
	public void checkUpdate()
	{
		try
		{
			jc.CallStatic("checkpdate");
		}catch(Exception e){}
	}

}
