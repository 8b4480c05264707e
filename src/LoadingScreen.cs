using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the scenes "Menu" and "Play". One instance lasts across scenes.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen instance;
	[HideInInspector] public bool isLoading;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			DestroyObject(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	public void OpenLevel(string levelName)
	{
		if(!isLoading)
		{
			StartCoroutine(Loading(levelName));
		}
	}

	IEnumerator Loading(string levelName)
	{
		isLoading = true;
		SceneManager.LoadScene(levelName);
		yield return null;
		isLoading = false;
	}
}
