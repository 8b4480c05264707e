/*
 * Backs one toggle button bound to a setting chosen by type. Start shows the current state: Music,
 * Sound and Mute read volumes from SoundManager, WakeUp reads PlayerPrefs with a default of 0, and
 * Shake and Vibration read it with a default of 1. ChangeStatus flips the setting. Music and Sound
 * delegate to SoundManager and re-read the volume. The other types flip statusOnOff, swap the
 * sprite, and then either save the value or apply it. WakeUp also applies the screen sleep timeout
 * both at start and on every toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnOffButton : MonoBehaviour {
	
	public TypeOnOff type;

	public Image OnOff;

	public Sprite onStatus;
	public Sprite offStatus;

	/// <summary>
	/// Used only by the WakeUp, Shake, Vibration and Mute types. Music and Sound derive their state
	/// from volume instead.
	/// </summary>
	public int statusOnOff; // 0 = off , 1 = on;

	void Start () {
		CheckStatus();
	}

	private void CheckStatus()
	{
		if(type == TypeOnOff.Music)
		{
			// Without a SoundManager the sprite keeps whatever it was set to in the scene.
			if(SoundManager.instance != null)
			{
				OnOff.sprite = (SoundManager.instance.volumeMusic > 0.0f) ? onStatus : offStatus;
			}
		}
		else if(type == TypeOnOff.Sound)
		{
			if(SoundManager.instance != null)
			{
				OnOff.sprite = (SoundManager.instance.volumeSound > 0.0f) ? onStatus : offStatus;
			}
		}
		else if(type == TypeOnOff.WakeUp)
		{
			statusOnOff = PlayerPrefs.GetInt(StaticStrings.WAKEUP,0);
			
			OnOff.sprite = (statusOnOff == 1) ? onStatus : offStatus;
			
			wakeupEvent();
		}
		else if(type == TypeOnOff.Shake)
		{
			statusOnOff = PlayerPrefs.GetInt(StaticStrings.SHAKE,1);
			OnOff.sprite = (statusOnOff == 1) ? onStatus : offStatus;
		}
		else if(type == TypeOnOff.Vibration)
		{
			statusOnOff = PlayerPrefs.GetInt(StaticStrings.VIBRATION,1);
			OnOff.sprite = (statusOnOff == 1) ? onStatus : offStatus;
		}
		else if(type == TypeOnOff.Mute)
		{
			// Counts as on when either volume is above zero, and off only when both are zero.
			statusOnOff = (SoundManager.instance.volumeMusic > 0 || SoundManager.instance.volumeSound > 0) ? 1 : 0;
			OnOff.sprite = (statusOnOff == 1 ) ? onStatus : offStatus;
			
		}
	}

	public void ChangeStatus()
	{
		if(type == TypeOnOff.Music)
		{
			SoundManager.instance.OnOffMusic();
			OnOff.sprite = (SoundManager.instance.volumeMusic > 0.0f) ? onStatus : offStatus;
		}
		else if(type == TypeOnOff.Sound)
		{
			SoundManager.instance.OnOffSound();
			OnOff.sprite = (SoundManager.instance.volumeSound > 0.0f) ? onStatus : offStatus;
		}
		else if(type == TypeOnOff.WakeUp)
		{
			SoundManager.instance.clickedSound();
			// Flips between 0 and 1, then saves the value so CheckStatus restores it next time.
			statusOnOff = (statusOnOff == 0) ? 1 : 0;
			OnOff.sprite = (statusOnOff == 1 ) ? onStatus : offStatus;
			PlayerPrefs.SetInt(StaticStrings.WAKEUP, statusOnOff);
			wakeupEvent();
		}	
		else if(type == TypeOnOff.Shake)
		{
			SoundManager.instance.clickedSound();
			statusOnOff = (statusOnOff == 0) ? 1 : 0;
			OnOff.sprite = (statusOnOff == 1) ? onStatus : offStatus;
			PlayerPrefs.SetInt(StaticStrings.SHAKE, statusOnOff);
		}
		else if(type == TypeOnOff.Vibration)
		{
			SoundManager.instance.clickedSound();
			statusOnOff = (statusOnOff == 0) ? 1 : 0;
			OnOff.sprite = (statusOnOff == 1) ? onStatus : offStatus;
			PlayerPrefs.SetInt(StaticStrings.VIBRATION, statusOnOff);
		}
		else if(type == TypeOnOff.Mute)
		{
			SoundManager.instance.clickedSound();
			statusOnOff = (statusOnOff == 0) ? 1 : 0;
			OnOff.sprite = (statusOnOff == 1) ? onStatus : offStatus;
			// Mute is not saved here. The new status is handed to SoundManager, which applies it.
			SoundManager.instance.Mute(statusOnOff);
		}
	}

	void wakeupEvent()
	{
		// NeverSleep keeps the screen on while status is 1. Otherwise the device's own timeout
		// applies again.
		if(statusOnOff == 1)
		{
			//ยอมให้ สว่างค้าง
			 Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		else
		{
			//ไม่ยอมให้สว่างค้าง
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

}
