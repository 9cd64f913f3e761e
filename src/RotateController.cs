/*
 * Spins the object endlessly around z toward -359 degrees, restarting each loop. Each turn takes
 * 0.8 s when idRotate is 0 and 2 s otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class RotateController : MonoBehaviour {
	public int idRotate;

	void Start () {
		if (idRotate == 0) {
			transform.DORotate (new Vector3 (0f, 0f, -359f), 0.8f, RotateMode.FastBeyond360).SetEase (Ease.Linear).SetLoops (-1, LoopType.Restart);
		} else {
			transform.DORotate (new Vector3 (0f, 0f, -359f), 2f, RotateMode.FastBeyond360).SetEase (Ease.Linear).SetLoops (-1, LoopType.Restart);
		}
	}
}
