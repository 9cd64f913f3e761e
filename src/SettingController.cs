/*
 * Settings popup that toggles the music and sound flags in GameManager between 0 and 1. Each
 * toggle refreshes the On/Off objects and moves a knob to -0.6 (off) or 0.6 (on). Start syncs the
 * display with the stored flags, and closing resets the time scale and destroys the popup.
 */
using UnityEngine;

public class SettingController : MonoBehaviour {

	public GameObject MusicOn;
	public GameObject MusicOff;
	public GameObject SoundOn;
	public GameObject SoundOff;
	public GameObject pointMusic;
	public GameObject pointSound;
	void Start () {
	 SetMusic();
	 SetSound();
	}

	void SetMusic()
	{
		// Only 0 counts as off; any other value is displayed as on.
		if(GameManager.key_music == 0)
		{
		 MusicOn.SetActive(false);
		 MusicOff.SetActive(true);
		 pointMusic.transform.localPosition = new Vector3 (-0.6f, 0, 0);
		}
		else 
		{
		 MusicOn.SetActive(true);
		 MusicOff.SetActive(false);
		 pointMusic.transform.localPosition = new Vector3 (0.6f, 0, 0);
		}
	}

	void SetSound()
	{
		if(GameManager.key_sound == 0)
		{
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
			pointSound.transform.localPosition = new Vector3 (-0.6f, 0, 0);
		}
		else 
		{
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
			pointSound.transform.localPosition = new Vector3 (0.6f, 0, 0);
		}
	}

	void OnclickMusic()
	{
		AudioController.Instance.SoundButtonAll();
		// 0 becomes 1 and any other value becomes 0.
		if(GameManager.key_music == 0)
		{
			GameManager.key_music = 1;
		}
		else 
		{
			GameManager.key_music = 0;
		}
		SetMusic();
	}

	void OnclickSound()
	{
		AudioController.Instance.SoundButtonAll();
		if(GameManager.key_sound == 0)
		{
			GameManager.key_sound = 1;
		}
		else 
		{
			GameManager.key_sound = 0;
		}
		SetSound();
	}
	
	void OnclickClose()
	{
		AudioController.Instance.SoundButtonClose();
		// Restores normal time before the popup is destroyed.
		Time.timeScale = 1;
		Destroy(gameObject);
	}
}
