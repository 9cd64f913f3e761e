/*
 * When enabled, waits a fixed time and then ends the ultimate. Each enemy in GameManager.AllEnemy
 * is told to complete it, the trail, ultimate and player are reset, the game is unpaused, and the
 * object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGUltimateController : MonoBehaviour {

	float Heso;
	public TrailController trail;
	public UltimateController ultimate;
	public PlayerController _Player;

	void OnEnable () {
		// Heso is set again on every enable, so each activation waits 8 seconds of scaled time.
		Heso = 8;
		StartCoroutine (EndUltimate());
	}

	IEnumerator EndUltimate(){
		yield return new WaitForSeconds (Heso);
		for (int i = 0; i < GameManager.AllEnemy.Count; i++) {
			GameManager.AllEnemy [i].GetComponent<EnemyController> ().CompleteUltimate ();
		}
		trail.ResetCount ();
		ultimate.Reset ();
		_Player.ReturnPos ();
		GameManager.isStop = false;
		gameObject.SetActive (false);
	}
}
