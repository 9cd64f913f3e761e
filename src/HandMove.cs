/*
 * Slides the object 3 units left and back in ten 0.75 s legs, ending where it started, then
 * destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class HandMove : MonoBehaviour {

	void Start () {
		transform.DOMoveX (transform.position.x-3f, 0.75f).SetEase(Ease.Linear).SetLoops(10, LoopType.Yoyo).OnComplete(DestroyObject);
	}

	void DestroyObject(){
		Destroy (gameObject);
	}
}
