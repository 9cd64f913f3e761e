/*
 * Throws a coin sideways in three small hops with DOTween and destroys it when the jump finishes.
 */
using UnityEngine;
using DG.Tweening;

public class CoinDrop : MonoBehaviour {

	public int isRight;

	void Start () {
		// When isRight is 0, the coin lands 0.5 to 1 units to the right. Any other value sends it
		// the same distance left. The jump takes 1.2 to 1.6 seconds.
		if (isRight == 0) {
			transform.DOJump (transform.position + new Vector3 (Random.Range (0.5f, 1f), 0f, 0f), 0.8f, 3, Random.Range (1.2f, 1.6f), false).SetEase (Ease.Linear).OnComplete (completeWay);
		} else {
			transform.DOJump (transform.position + new Vector3 (Random.Range (-1f, -0.5f), 0f, 0f), 0.8f, 3, Random.Range (1.2f, 1.6f), false).SetEase (Ease.Linear).OnComplete (completeWay);
		}
	}

	void completeWay(){
		Destroy (gameObject);
	}
}
