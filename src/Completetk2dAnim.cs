/*
 * Destroys its object as soon as the assigned tk2d sprite animator reports that a clip has
 * completed.
 */
using UnityEngine;

public class Completetk2dAnim : MonoBehaviour {
	public tk2dSpriteAnimator anim;

	void Start () {
		anim.AnimationCompleted += CompleteAnim;
	}

	void CompleteAnim(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip){
		Destroy (gameObject);
	}

}
