/*
 * Fades its sprite out, then removes the object from GameManager.AllEnemy and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideEff : MonoBehaviour {

	float a;
	void Start () {
		a = 1;
		Invoke ("changeColor", 0.2f);
	}

	void changeColor(){
		// After a 0.2 s start, alpha drops 0.15 every 0.05 s: 0.85, 0.7 … 0.1, then -0.05 on the
		// seventh step, which ends the fade.
		a -= 0.15f;
		Invoke ("changeColor", 0.05f);
		GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, a);
		if (a < 0) {
			CancelInvoke ("changeColor");
			GameManager.AllEnemy.Remove(gameObject);
			Destroy (gameObject);
		}
	}
}
