/*
 * Persists GameManager's progress in PlayerPrefs and loads it once, when the first
 * SaveGameController wakes. One list in SaveOrLoad serves both directions: each helper writes the
 * value when saving, then reads the key back with the current value as fallback. Arrays are stored
 * one key per element, and vectors one key per component.
 */
using UnityEngine;

/// <summary>
/// Writes all progress in GameManager through PlayerPrefs, and reads it back when the first scene
/// starts; a value never saved keeps its starting value.
/// </summary>
public class SaveGameController : MonoBehaviour {

	/// <summary>
	/// The first instance lives across scene loads; the Menu builder makes a new one on every load,
	/// and Awake destroys it, so the save is read only once.
	/// </summary>
	static SaveGameController singleton;

	void Awake () {
		// Runs before AudioController's Awake, which reads key_music.
		if (singleton != null) {
			Destroy (gameObject);
			return;
		}
		singleton = this;
		DontDestroyOnLoad (gameObject);
		SaveOrLoad (false);
	}

	public static void SaveAllGame () {
		SaveOrLoad (true);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// One list for both ways: saving writes each value, loading reads it back over its current
	/// value.
	/// </summary>
	static void SaveOrLoad (bool save) {
		GameManager.key_sound = Int ("key_sound", GameManager.key_sound, save);
		GameManager.key_music = Int ("key_music", GameManager.key_music, save);
		GameManager.key_stage = Int ("key_stage", GameManager.key_stage, save);
		GameManager.key_stageHard = Int ("key_stageHard", GameManager.key_stageHard, save);
		GameManager.totalCoin = Int ("totalCoin", GameManager.totalCoin, save);
		GameManager.totalGem = Int ("totalGem", GameManager.totalGem, save);
		GameManager.totalPoint = Int ("totalPoint", GameManager.totalPoint, save);
		GameManager.rate = Int ("rate", GameManager.rate, save);
		GameManager.Tutorial = Int ("Tutorial", GameManager.Tutorial, save);
		GameManager.idplayer = Int ("idplayer", GameManager.idplayer, save);
		GameManager.countAds = Int ("countAds", GameManager.countAds, save);
		// Array keys append the index: levelPlayer0, levelPlayer1 and on, as many as the array
		// holds.
		Ints ("levelPlayer", GameManager.levelPlayer, save);
		Ints ("levelSpecialHr", GameManager.levelSpecialHr, save);
		Ints ("IncreaseSpecial", GameManager.IncreaseSpecial, save);
		Ints ("numberBookExp", GameManager.numberBookExp, save);
		Ints ("ExpPlayer", GameManager.ExpPlayer, save);
		Ints ("openSpecial", GameManager.openSpecial, save);
		Ints ("progressMission", GameManager.progressMission, save);
		Ints ("receive", GameManager.receive, save);
		Ints ("progressMissionDaily", GameManager.progressMissionDaily, save);
		Ints ("receiveDaily", GameManager.receiveDaily, save);
		Ints ("Stars", GameManager.Stars, save);
		Ints ("StarsHard", GameManager.StarsHard, save);
		// Vector keys append index and component: levelSkill0x to levelSkill0w.
		Vectors ("levelSkill", GameManager.levelSkill, save);
		Vectors ("bonusGiftStars", GameManager.bonusGiftStars, save);
		Vectors ("bonusGiftStarsHard", GameManager.bonusGiftStarsHard, save);
	}

	static int Int (string key, int value, bool save) {
		if (save) {
			PlayerPrefs.SetInt (key, value);
		}
		// When saving, the key is set first, so the read returns the same value and SaveOrLoad's
		// assignment leaves the field unchanged.
		return PlayerPrefs.GetInt (key, value);
	}

	static float Float (string key, float value, bool save) {
		if (save) {
			PlayerPrefs.SetFloat (key, value);
		}
		return PlayerPrefs.GetFloat (key, value);
	}

	static void Ints (string key, int[] values, bool save) {
		for (int i = 0; i < values.Length; i++) {
			// Elements are written in place, so the GameManager arrays keep their identity and
			// length.
			values [i] = Int (key + i, values [i], save);
		}
	}

	static void Vectors (string key, Vector4[] values, bool save) {
		for (int i = 0; i < values.Length; i++) {
			values [i] = new Vector4 (Float (key + i + "x", values [i].x, save), Float (key + i + "y", values [i].y, save),
				Float (key + i + "z", values [i].z, save), Float (key + i + "w", values [i].w, save));
		}
	}
}
