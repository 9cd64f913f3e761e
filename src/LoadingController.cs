/*
 * Fills a clipped loading bar in timed steps, saves the game, then loads a scene. typeOfLoading 0
 * goes to MenuShop; any other value goes to GamePlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {

	public tk2dClippedSprite clipBar;
	float step;
	//0: chua load game, 1: loadGamePlay
	public int typeOfLoading;

	void Start () {
		
		// The coroutines wait with WaitForSeconds, which runs on scaled time and would never
		// finish at a time scale of 0.
		Time.timeScale = 1;
		GameManager.isMSGamePlay = false;
		// Each tick moves the clip rect by 1.665 / 100 = 0.01665; 60 ticks add about 0.999, one
		// full bar width.
		step = 1.665f;
		if (typeOfLoading == 0) {
			StartCoroutine (EndLoading ());
		} else {
			StartCoroutine (LoadingGamePlay ());
		}
	}

	IEnumerator EndLoading(){
		// 60 ticks of 0.02 s fill the bar in 1.2 s, followed by a 0.5 s hold.
		for (int i = 0; i < 60; i++) {
			yield return new WaitForSeconds (0.02f);
			clipBar.ClipRect = new Rect (clipBar.ClipRect.x + (step / 100), 0, 1, 1);
		}
		yield return new WaitForSeconds (0.5f);
		SaveGameController.SaveAllGame();
		SceneManager.LoadScene ("MenuShop");
	}

	/// <summary>
	/// The same 60 ticks are split into 40 slow ones, then a 1 s pause and a save. The last 20 run
	/// faster in EndLoadingGamePlay, which saves again before loading.
	/// </summary>
	IEnumerator LoadingGamePlay(){
		for (int i = 0; i < 40; i++) {
			yield return new WaitForSeconds (0.025f);
			clipBar.ClipRect = new Rect (clipBar.ClipRect.x + (step / 100), 0, 1, 1);
		}
		yield return new WaitForSeconds (1f);
		SaveGameController.SaveAllGame();
		StartCoroutine (EndLoadingGamePlay ());
	}

	IEnumerator EndLoadingGamePlay(){
		for (int i = 0; i < 20; i++) {
			yield return new WaitForSeconds (0.015f);
			clipBar.ClipRect = new Rect (clipBar.ClipRect.x + (step / 100), 0, 1, 1);
		}
		yield return new WaitForSeconds (0.5f);
		SaveGameController.SaveAllGame();
		SceneManager.LoadScene ("GamePlay");
	}
}
