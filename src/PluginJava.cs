/*
 * Sends ScreenName to the plugin service's screen-report call one second after start, and only if
 * the service instance exists then.
 */
using UnityEngine;

public class PluginJava : MonoBehaviour {
	
	public string ScreenName;
	
	void Start()
	{
		if(PluginService.INSTANCE != null)
		{
			Invoke("CallLateStart" ,1f);
		}
	}

	void CallLateStart()
	{
		PluginService.INSTANCE.GA_AddOncreat(ScreenName);
	}
}
