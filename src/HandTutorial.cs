/*
 * Moves a tutorial hand back and forth between its place and a fixed local point. Each time it
 * reaches that point, two circles flash, grow and then hide.
 */
using UnityEngine;
using DG.Tweening;

public class HandTutorial : MonoBehaviour {

	public tk2dSprite bigCircle;
	public tk2dSprite smallCircle;
	int count;
	void Start(){
		// With loops set to -1 the tween never completes, so OnStepComplete is the only callback,
		// and it fires on every yoyo leg.
		transform.DOLocalMove (new Vector3 (.3f, -0.4f, 0), 0.5f).SetEase (Ease.Linear).OnStepComplete (CompleteHand).SetLoops (-1, LoopType.Yoyo);
	}

	void CompleteHand(){
		count++;
		// Odd counts are the legs that end at the target point (legs 1, 3, 5 and so on), so the
		// circles flash once per round trip.
		if (count % 2 != 0) {
			bigCircle.gameObject.SetActive (true);
			smallCircle.gameObject.SetActive (true);
			bigCircle.DOScale (new Vector3 (1.4f, 1.4f, 1.4f), 0.4f).SetEase (Ease.Linear).OnComplete (HideBigCricle);
			smallCircle.DOScale (Vector3.one, 0.4f).SetEase (Ease.Linear).OnComplete (HideSmallCricle);
		}
	}

	/// <summary>
	/// The big circle is reset to 0.6 scale before hiding, so the next flash grows from the same
	/// size; the null check covers a circle already destroyed when the tween ends.
	/// </summary>
	void HideBigCricle(){
		if (bigCircle != null) {
			bigCircle.scale = new Vector3(0.6f,0.6f,0.6f);
			bigCircle.gameObject.SetActive (false);
		}
	}

	void HideSmallCricle(){
		if (smallCircle != null) {
			smallCircle.scale = new Vector3(0.4f,0.4f,0.4f);
			smallCircle.gameObject.SetActive (false);
		}
	}
}
